/// <summary>
/// Advances the save's game in development one a second of game time, and shows the
/// finish panel when it is done.
/// </summary>
public class GameDevelopManager : Singleton<GameDevelopManager>
{
    /// <summary>
    /// A game is under way while its time is below its total cost.
    /// </summary>
    public bool isDeveloping
    {
        get
        {
            GameDevelop game = Singleton<PlayerData>.Instance.CurrentDevGame;
            return game != null && Singleton<PlayerData>.Instance.CurrentDevGameTime < game.totalCostTime;
        }
    }

    /// <summary>
    /// Mirrors the save's progress; 0 once the game is done, which closes the progress screen.
    /// </summary>
    public int currentDevelopTime
    {
        get { return isDeveloping ? Singleton<PlayerData>.Instance.CurrentDevGameTime : 0; }
    }

    private void Start()
    {
        name = "GameDevelopManager";
        Singleton<GameTimeLoop>.Instance.onSecondUpdate.AddListener(UpdateSecond);
        if (isDeveloping)
        {
            PlayerData data = Singleton<PlayerData>.Instance;
            Singleton<DialogManager>.Instance.ShowProcessing(ProcessingType.Making, data.CurrentDevGameTime, data.CurrentDevGame.totalCostTime);
        }
    }

    private void UpdateSecond(GameTimeLoop.FormatTime time)
    {
        if (!isDeveloping)
        {
            return;
        }
        int add = 1;
        // A boost card adds one more each second while it lasts.
        if (Singleton<PlayerData>.Instance.CurrentData.boostCardLeftTime > 0)
        {
            add++;
            Singleton<PlayerData>.Instance.UpdateBoostTime();
        }
        AddDevelopTime(add);
    }

    public void BoostWithVideo()
    {
        AddDevelopTime(ConstantData.DEV_GAME_BOOST_TIME);
    }

    private void AddDevelopTime(int time)
    {
        PlayerData data = Singleton<PlayerData>.Instance;
        data.CurrentDevGameTime += time;
        if (!isDeveloping)
        {
            Singleton<DialogManager>.Instance.ShowGameFinish(data.CurrentDevGame);
        }
    }
}
