// Stand-in for the in-app store (no store here): every purchase answers unpaid and grants nothing.
using UnityEngine;

public class ShopManager : Singleton<ShopManager>
{
    private readonly PurchaseItem[] InvestTable = new PurchaseItem[]
    {
        new PurchaseItem() { addMoney = 100000, Price = 6 },
        new PurchaseItem() { addMoney = 300000, Price = 18 },
    };

    /// <summary>
    /// The investment product for this bankruptcy count; the last one after that.
    /// </summary>
    public PurchaseItem GetInvestInfoWithTime()
    {
        int index = Singleton<PlayerData>.Instance.BankruptCount - 1;
        index = index < 0 ? 0 : index;
        return InvestTable[index < InvestTable.Length ? index : InvestTable.Length - 1];
    }

    public void PurchaseShopItem(PurchaseItem item)
    {
        Debug.Log("Store: " + item.addMoney + " for " + item.Price + " unpaid");
    }

    public void PurchaseShopItem(int id)
    {
        Debug.Log("Store: item " + id + " unpaid");
    }
}
