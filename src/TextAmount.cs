/*
 * Animates a money Text from its last amount to a new one in 20 steps, 0.02 seconds apart,
 * formatted by Tools.FormatMoney.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TextAmount : MonoBehaviour
{
    private Text txtUI;
    private long _amount;
    
    private readonly int ChangeTimes = 20;
    private readonly float ChangeCostTime = 0.02f;
    void Awake()
    {
        txtUI = GetComponent<Text>();
        _amount = 0;
    }

    public void Change(long amount)
    {
        long distance = amount - _amount;
        // Integer division leaves a remainder that the final assignment makes up; e.g. 0 to 1005
        // steps by 50 to 1000, then shows 1005. Gaps under 20 do not move until the end.
        long perDis = distance / ChangeTimes;
        // A roll still running is stopped; the new one goes on from the amount shown.
        StopAllCoroutines();
        StartCoroutine(ShowChanges(perDis, amount));
    }

    private IEnumerator ShowChanges(long perDis, long end)
    {
        for (int i = 0; i < ChangeTimes; ++i)
        {
            yield return new WaitForSeconds(ChangeCostTime);
            _amount += perDis;
            UpdateUI();
        }
        _amount = end;
        UpdateUI();
    }

    private void UpdateUI()
    {
        txtUI.text = Tools.FormatMoney(_amount);
    }
}
