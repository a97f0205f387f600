/*
 * Defines the training lessons and drives the save's current training. On Start it subscribes to
 * the game-second event and reopens the progress screen if a training was under way. Each game
 * second adds one to trainTime, writes the info back to PlayerData and finishes the training once
 * trainTime reaches TrainTime.
 */
using System.Collections.Generic;

/// <summary>
/// Advances the save's training one a second of game time, as ResearchManager does for
/// research, and finishes it at TrainTime.
/// </summary>
public class TrainningManager : Singleton<TrainningManager>
{
    public static readonly int TrainTime = 16;

    public Dictionary<int, TrainLesson> trainDict = new Dictionary<int, TrainLesson>()
    {
        { 1, new TrainLesson() { nameCN = "编程进修", nameEN = "Coding Course", mType = TrainType.Code, level = 1, codeAbUp = 10 } },
        { 2, new TrainLesson() { nameCN = "设计进修", nameEN = "Design Course", mType = TrainType.Design, level = 1, designAbUp = 10 } },
        { 3, new TrainLesson() { nameCN = "美术进修", nameEN = "Art Course", mType = TrainType.Art, level = 1, artAbUp = 10, codeAbUp = 2 } },
    };

    private void Start()
    {
        name = "TrainningManager";
        Singleton<GameTimeLoop>.Instance.onSecondUpdate.AddListener(UpdateSecond);
        PlayerData.TrainningInfo info = Singleton<PlayerData>.Instance.CurTrainningInfo;
        if (info != null)
        {
            Singleton<DialogManager>.Instance.ShowProcessing(ProcessingType.Trainning, info.trainTime, TrainTime);
        }
    }

    public TrainLesson GetTrainInfo(int id)
    {
        return trainDict[id];
    }

    private void UpdateSecond(GameTimeLoop.FormatTime time)
    {
        PlayerData.TrainningInfo info = Singleton<PlayerData>.Instance.CurTrainningInfo;
        if (info == null)
        {
            return;
        }
        info.trainTime++;
        // The info is assigned back through the PlayerData setter after each increment.
        Singleton<PlayerData>.Instance.CurTrainningInfo = info;
        // With TrainTime 16, a training started at 0 finishes on the 16th game second.
        if (info.trainTime >= TrainTime)
        {
            Singleton<PlayerData>.Instance.FinishCurTrainning();
        }
    }
}
