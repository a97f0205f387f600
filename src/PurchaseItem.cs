/// <summary>
/// A store product: the money it gives and its price.
/// </summary>
[System.Serializable]
public class PurchaseItem
{
    public int addMoney;
    public float Price;
}
