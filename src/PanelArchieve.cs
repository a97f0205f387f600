/*
 * Fills an achievement notice with its name and a reward line in the current language, showing
 * fame first and then rewardSC as tech points.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An achievement just unlocked, with its reward.
/// </summary>
public class PanelArchieve : MonoBehaviour
{
    [SerializeField]
    private Text txtName;
    [SerializeField]
    private Text txtReward;

    public void InitWithInfo(Archievement info)
    {
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        txtName.text = info.Name;
        txtReward.text = string.Format(isChinese ? "名气+{0} 科技点+{1}" : "Fame +{0} Tech Pts +{1}", info.fame, info.rewardSC);
    }
}
