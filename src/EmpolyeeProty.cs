/*
 * Fills one employee card from a Stuff. It sets the head sprite from StuffManager by iconID, a
 * localized salary label, and the salary formatted by Tools.FormatMoney with 0 and false.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One employee's card in DialogRaiseNew: head icon and salary.
/// </summary>
public class EmpolyeeProty : MonoBehaviour
{
    [SerializeField]
    private Image imgHead;
    [SerializeField]
    private Text descSalary;
    [SerializeField]
    private Text txtSalary;

    public void InitWithInfo(Stuff info)
    {
        imgHead.sprite = Singleton<StuffManager>.Instance.GetHeadIcon(info.iconID);
        descSalary.text = Singleton<ConfigSaveFile>.Instance.IsChinese ? "当前月薪:" : "Salary:";
        txtSalary.text = Tools.FormatMoney(info.Salary, 0, false);
    }
}
