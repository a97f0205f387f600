/*
 * Compares the number of entries in HistoryManager's historyDict with each achievement's target
 * and, for each one reached but not yet unlocked in PlayerData, unlocks it and shows its dialog.
 */
using System.Collections.Generic;

/// <summary>
/// Gives each achievement whose target the released games reach.
/// </summary>
public class ArchieveManager : Singleton<ArchieveManager>
{
    private readonly List<Archievement> archievements = new List<Archievement>()
    {
        new Archievement() { id = 1, nameCN = "初出茅庐", nameEN = "First Release", target = 1, fame = 10, rewardSC = 5 },
        new Archievement() { id = 2, nameCN = "小有名气", nameEN = "Rising Studio", target = 5, fame = 50, rewardSC = 20 },
        new Archievement() { id = 3, nameCN = "游戏大亨", nameEN = "Game Tycoon", target = 20, fame = 200, rewardSC = 100 },
    };

    /// <summary>
    /// Targets are checked independently, so one call can award several: a count of 5 with none
    /// unlocked awards ids 1 and 2.
    /// </summary>
    public void CheckCommentCount()
    {
        int count = Singleton<HistoryManager>.Instance.historyDict.Count;
        foreach (Archievement info in archievements)
        {
            if (count >= info.target && !Singleton<PlayerData>.Instance.IsArchieveUnlock(info.id))
            {
                Singleton<PlayerData>.Instance.UnlockArchievement(info);
                Singleton<DialogManager>.Instance.ShowArhieveDialog(info);
            }
        }
    }
}
