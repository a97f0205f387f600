/*
 * Runs the research in progress. On start it restores any stored research from PlayerData; then
 * each game second adds one tick, writes it back and completes the research once ResearchTime
 * ticks are reached. StartResearching stores a new research and charges its cost.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 负责检查当前是否有研究和发布游戏
/// </summary>
public class ResearchManager : Singleton<ResearchManager>
{
    public bool isResearching { get; private set; }
    /// <summary>
    /// Ticks needed to finish: a research started at 0 finishes on the 16th second update.
    /// </summary>
    public static readonly int ResearchTime = 16;

    private PlayerData.ResearchInfo ResearchInfo;

    private void Start()
    {
        name = "ResearchManager";
        Singleton<GameTimeLoop>.Instance.onSecondUpdate.AddListener(UpdateSecond);
        CheckIsResearching();
    }


    private void CheckIsResearching()
    {
        ResearchInfo = Singleton<PlayerData>.Instance.CurResearchInfo;
        isResearching = ResearchInfo != null;
        if (isResearching)
        {
            // A saved research already at the limit finishes at once, and the progress dialog is
            // shown only if one is still running.
            CheckIsFinish();
            if (isResearching)
            {
                Singleton<DialogManager>.Instance.ShowProcessing(ProcessingType.Researching, ResearchInfo.researchTime, ResearchTime);
            }
        }
    }

    private void UpdateSecond(GameTimeLoop.FormatTime time)
    {
        if (isResearching)
        {
            ResearchInfo.researchTime++;
            // Each tick is saved, so a restart resumes from the same count.
            Singleton<PlayerData>.Instance.CurResearchInfo = ResearchInfo;
            CheckIsFinish();
        }
    }

    void CheckIsFinish()
    {
        if(ResearchInfo.researchTime >= ResearchTime)
        {
            FinishResearching();
        }
    }

    void FinishResearching()
    {
        isResearching = false;
        ResearchInfo = null;
        Singleton<PlayerData>.Instance.FinishCurResearch();
    }


    /// <summary>
    /// 开始研究某项技能
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    public void StartResearching(GameSKillType type, int id)
    {
        var info = GameSkillManager.Instance.GetVerySkillInfo(type, id);
        ResearchInfo = new PlayerData.ResearchInfo()
        {
            type = type,
            id = id,
            researchTime = 0,
        };
        // Stored before the cost is taken; MinusPlayerMoney may open the bankruptcy dialog, and
        // MinusSCPoint stops at 0.
        Singleton<PlayerData>.Instance.CurResearchInfo = ResearchInfo;
        isResearching = true;
        //扣除资金研究费用
        Singleton<PlayerData>.Instance.MinusPlayerMoney(info.costMoney);
        Singleton<PlayerData>.Instance.MinusSCPoint(info.costSC);
        Singleton<DialogManager>.Instance.ShowProcessing(ProcessingType.Researching, 0, ResearchTime);
    }
}
