/*
 * Holds an ordered list of tutorial steps, with PlayerData.TutorialStep as the index of the next
 * one. StartTutorial shows the current step's localized notice only when the caller's condition
 * matches that step, then advances the index, so each step is shown once.
 */
using System.Collections.Generic;

/// <summary>
/// The beginners' tutorial: each step waits for its condition, then shows its notice once.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
    public enum ConditionType
    {
        AfterResearch
    }

    private class Step
    {
        public ConditionType condition;
        public string titleCN;
        public string titleEN;
        public string contentCN;
        public string contentEN;
    }

    private readonly List<Step> Steps = new List<Step>()
    {
        new Step()
        {
            condition = ConditionType.AfterResearch,
            titleCN = "研发完成",
            titleEN = "R&D Completed",
            contentCN = "研发完成的主题和类型可以用来开发新游戏了。",
            contentEN = "What you researched can now be used to develop new games."
        },
    };

    public bool isTutorialLeft
    {
        get { return Singleton<PlayerData>.Instance.TutorialStep < Steps.Count; }
    }

    public void StartTutorial(ConditionType condition)
    {
        // Once TutorialStep reaches Steps.Count this index is out of range; isTutorialLeft reports
        // whether a step remains.
        Step step = Steps[Singleton<PlayerData>.Instance.TutorialStep];
        if (step.condition != condition)
        {
            return;
        }
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        Singleton<DialogManager>.Instance.ShowCommonNotice(isChinese ? step.titleCN : step.titleEN, isChinese ? step.contentCN : step.contentEN, null);
        Singleton<PlayerData>.Instance.TutorialStep++;
    }
}
