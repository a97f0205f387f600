using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tech betting station: rounds of BET_WAIT_TIME seconds with bets in SC on the spots, then a draw from 1 to
/// 50. Kept in PlayerData.BetRelate as "slots|bets|stake|history|lastWin|countdown".
/// </summary>
public class BettingManager : Singleton<BettingManager>
{
    private static readonly int MAX_NUMBER = 50;
    private static readonly string[] SpotNameCN = { "单", "双", "小", "大", "一区", "二区", "三区", "四区" };
    private static readonly string[] SpotNameEN = { "Odd", "Even", "Small", "Big", "Zone 1", "Zone 2", "Zone 3", "Zone 4" };
    private static readonly string[] SpotRange = { "1,3...49", "2,4...50", "1-25", "26-50", "1-12", "13-25", "26-37", "38-50" };

    public Event.EventWithOutParam OnTimeUpdate;
    public Event.EventWithOutParam OnBetUpdate;
    public Event.EventWithOutParam OnBetPositionUpdate;
    public Event.EventWithSingleInt OnBetResult;

    public int CurBetPosition { get; private set; }
    public List<int> BetList { get; private set; }
    /// <summary>
    /// Each bet's stake in SC, set as a round starts.
    /// </summary>
    public int CurBetLimit { get; private set; }
    public int LastWin { get; private set; }
    public int CurrentCountDown { get; private set; }

    private List<int> History;
    private float mSecondTime;

    private void Start()
    {
        name = "BettingManager";
        string[] record = Singleton<PlayerData>.Instance.BetRelate.Split('|');
        bool isNew = record.Length < 6;
        CurBetPosition = isNew ? ConstantData.DEFAULT_BET_POSITION : int.Parse(record[0]);
        BetList = isNew ? new List<int>() : Tools.StringToList(record[1], '-');
        CurBetLimit = isNew ? 0 : int.Parse(record[2]);
        History = isNew ? new List<int>() : Tools.StringToList(record[3], '-');
        LastWin = isNew ? 0 : int.Parse(record[4]);
        CurrentCountDown = isNew ? 0 : int.Parse(record[5]);
    }

    private string Record()
    {
        return CurBetPosition + "|" + Tools.ListToString(BetList, '-') + "|" + CurBetLimit + "|"
            + Tools.ListToString(History, '-') + "|" + LastWin + "|" + CurrentCountDown;
    }

    private void Save()
    {
        Singleton<PlayerData>.Instance.BetRelate = Record();
    }

    /// <summary>
    /// Counted in real time, since the bet dialog pauses the game loop.
    /// </summary>
    private void Update()
    {
        if (CurrentCountDown <= 0)
        {
            return;
        }
        mSecondTime += Time.deltaTime;
        while (CurrentCountDown > 0 && mSecondTime >= 1 - 0.0001f)
        {
            mSecondTime -= 1;
            CurrentCountDown--;
            if (CurrentCountDown == 0)
            {
                Draw();
            }
            else
            {
                Save();
                OnTimeUpdate.Invoke();
            }
        }
    }

    /// <summary>
    /// The station was opened: starts a round when none runs.
    /// </summary>
    public void PlayerOpen()
    {
        if (CurrentCountDown <= 0)
        {
            StartRound();
        }
    }

    private void StartRound()
    {
        CurrentCountDown = ConstantData.BET_WAIT_TIME;
        int limit = Singleton<PlayerData>.Instance.CurrentData.currentSC / 10;
        CurBetLimit = limit > 1 ? limit : 1;
        mSecondTime = 0;
        Save();
        OnTimeUpdate.Invoke();
    }

    public bool Bet(int id)
    {
        if (CurrentCountDown <= ConstantData.BET_BLOCK_TIME || BetList.Count >= CurBetPosition || BetList.Contains(id)
            || Singleton<PlayerData>.Instance.CurrentData.currentSC < CurBetLimit)
        {
            return false;
        }
        Singleton<PlayerData>.Instance.MinusSCPoint(CurBetLimit);
        BetList.Add(id);
        Save();
        OnBetUpdate.Invoke();
        return true;
    }

    /// <summary>
    /// Each bet on a spot that covers the number pays its stake x 50 / the numbers the spot covers.
    /// </summary>
    private void Draw()
    {
        int number = Random.Range(1, MAX_NUMBER + 1);
        int payout = 0;
        foreach (int id in BetList)
        {
            if (IsCovered(id, number))
            {
                payout += CurBetLimit * MAX_NUMBER / CoverCount(id);
            }
        }
        if (payout > 0)
        {
            Singleton<PlayerData>.Instance.AddSCPoint(payout);
        }
        LastWin = payout - CurBetLimit * BetList.Count;
        History.Add(number);
        if (History.Count > ConstantData.MAX_BET_HISTORY)
        {
            History.RemoveAt(0);
        }
        BetList.Clear();
        StartRound();
        OnBetResult.Invoke(number);
        OnBetUpdate.Invoke();
    }

    /// <summary>
    /// Spots 1-50 are the numbers; 51 odd, 52 even, 53 small, 54 big, 55-58 the four zones.
    /// </summary>
    private static bool IsCovered(int id, int number)
    {
        switch (id)
        {
            case 51:
                return number % 2 == 1;
            case 52:
                return number % 2 == 0;
            case 53:
                return number <= 25;
            case 54:
                return number >= 26;
            case 55:
                return number <= 12;
            case 56:
                return number >= 13 && number <= 25;
            case 57:
                return number >= 26 && number <= 37;
            case 58:
                return number >= 38;
            default:
                return number == id;
        }
    }

    private static int CoverCount(int id)
    {
        int count = 0;
        for (int number = 1; number <= MAX_NUMBER; number++)
        {
            if (IsCovered(id, number))
            {
                count++;
            }
        }
        return count;
    }

    public string GetBetName(int id)
    {
        if (id <= MAX_NUMBER)
        {
            return id.ToString();
        }
        int index = id - MAX_NUMBER - 1;
        string name = Singleton<ConfigSaveFile>.Instance.IsChinese ? SpotNameCN[index] : SpotNameEN[index];
        return name + "\n" + SpotRange[index];
    }

    /// <summary>
    /// The last MAX_BET_HISTORY numbers, oldest first.
    /// </summary>
    public List<int> GetHistory()
    {
        return new List<int>(History);
    }

    /// <summary>
    /// Unlocks one more slot when a Bet video finishes.
    /// </summary>
    public void TryUnlockPosition()
    {
        if (CurBetPosition >= ConstantData.DEFAULT_BET_POSITION + ConstantData.MAX_UNLOCK_BET_POSITION)
        {
            return;
        }
        Singleton<AdsManager>.Instance.ShowVideoAds(VideoType.Bet, delegate ()
        {
            CurBetPosition++;
            Save();
            OnBetPositionUpdate.Invoke();
        });
    }

    /// <summary>
    /// A new day: the slots go back to DEFAULT_BET_POSITION. Returns the record for the save.
    /// </summary>
    public string ResetPosition()
    {
        CurBetPosition = ConstantData.DEFAULT_BET_POSITION;
        OnBetPositionUpdate.Invoke();
        return Record();
    }
}
