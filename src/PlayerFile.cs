/*
 * A serializable record of one save slot's state. It holds plain values, lists and nested
 * serializable objects, and keeps several states as strings.
 */
using System.Collections.Generic;

/// <summary>
/// The player's save: everything PlayerData keeps for one save slot, written as Player&lt;N&gt;.json.
/// </summary>
[System.Serializable]
public class PlayerFile
{
    public bool isMale;
    public string name;
    public string companyName;
    public int currentTime;
    public int currentMoney;
    public int currentSC;
    public int currentFan;
    public int workPlaceID;
    /// <summary>
    /// GameSkillManager.CreateDefaultSkillList builds this as one entry per GameSKillType, each set
    /// to 1, and UpdateSkillList() takes this list.
    /// </summary>
    public List<int> skilList;
    public string unlockPlatform;
    public string unlockTheme;
    public string unlockGenre;
    public List<Stuff> stuffList;
    public Stuff CurrentFindStuff;
    public string CurResearchSkill;
    public string CurTrainning;
    public int leftFreeDrawTime;
    public int lastPlayTime;
    public int HeadHunterTime;
    public GameDevelop CurrentDevGame;
    public int CurrentDevGameTime;
    public string CurrentSaleGame;
    public long CumulativeIncom;
    public int CurMonthIncome;
    public int GoodGameCount;
    public int CurrentTrendID;
    public int TrendRemainTime;
    public int CurrentPopular;
    public int PopularRemainTime;
    public int CurrentIndustyTrend;
    public int YearOfIndustyTrend;
    public string MarketRelate;
    /// <summary>
    /// Each entry is one GameHistory as JSON. HistoryManager reads these on Start, and ReleaseGame
    /// returns the full new list.
    /// </summary>
    public List<string> historyStrs;
    public List<int> unlockArchieve;
    public bool isUnlockTrainning;
    public int TutorialStep;
    public int BankruptTime;
    public string CurrentLoan;
    public string LastNews;
    public bool isBreak;
    public int fame;
    public string rankFame;
    public bool isDead;
    public string betRelate;
    public string lotteryRelate;
    /// <summary>
    /// While this is above zero, GameDevelopManager adds one extra unit of progress each game
    /// second.
    /// </summary>
    public int boostCardLeftTime;
    public int doubleCardLeftTime;
    public string ArchievementRelate;
    public bool isCheat;
    /// <summary>
    /// This starts as an empty string, while the other string fields start as null.
    /// </summary>
    public string LiverRelate = string.Empty;
}
