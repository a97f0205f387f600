/*
 * Each OnFinacialUpdate shows the amount, with a plus sign for zero or more, and resets a
 * countdown. Update counts the countdown down every frame and hides the text once it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Finances: shows each change of money for FinacialShowTime seconds.
/// </summary>
public class PanelSales : Singleton<PanelSales>
{
    [SerializeField]
    private Text txtFinacial;

    private float mShowTime;

    public void OnFinacialUpdate(int money)
    {
        txtFinacial.text = (money >= 0 ? "+" : string.Empty) + Tools.FormatMoney(money);
        mShowTime = ConstantData.FinacialShowTime;
        txtFinacial.gameObject.SetActive(true);
    }

    void Update()
    {
        mShowTime -= Time.deltaTime;
        txtFinacial.gameObject.SetActive(mShowTime > 0);
    }
}
