/*
 * Holds the active save slot's PlayerFile in memory and is where gameplay code reads and changes
 * it. InitWithID either builds a fresh PlayerFile from defaults or loads the slot's JSON, starts
 * the game clock from the stored time and schedules a first save. Start then spawns the child
 * managers, fills in a default rank and hooks a per-second autosave. Most mutators change
 * CurrentData and then call SavePlayerFile, which rewrites the whole slot file. Sales, loans,
 * platforms, research and training are kept as delimited strings and parsed or rebuilt on each
 * property access, so callers edit a returned list and assign it back.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 存档数据中间体,所有通过它来控制
/// </summary>
public class PlayerData : Singleton<PlayerData>
{
    /// <summary>
    /// Prefabs spawned as children in Start, so they are destroyed along with this object, for
    /// example by Bankrupt or when PlayerFileManager replaces this object with a new slot.
    /// </summary>
    [SerializeField]
    GameObject[] PlayerManagers;

    /// <summary>
    /// 当前数据
    /// </summary>
    public PlayerFile CurrentData { get; private set; }
    /// <summary>
    /// 当前玩家档位栏
    /// </summary>
    private int PlayerID = -1;

    /// <summary>
    /// PlayerFileManager calls InitWithID right after Instantiate, and Unity runs Start later,
    /// before the first frame, so CurrentData is already set here.
    /// </summary>
    private void Start()
    {
        name = "PlayerData";

        foreach(var managerPrefab in PlayerManagers)
        {
            Instantiate(managerPrefab, transform);
        }

        // A new slot starts with an empty rankFame, and a loaded one may have one too; either gets
        // a default rank string from RankManager so CurrentRank has scores to parse.
        if (string.IsNullOrEmpty(CurrentData.rankFame))
        {
            CurrentData.rankFame = Singleton<RankManager>.Instance.CreateDefaultRank();
        }

        // From here on every game-second tick rewrites the slot file through AutoSavePlayerFile.
        Singleton<GameTimeLoop>.Instance.onSecondUpdate.AddListener(AutoSavePlayerFile);
    }

    /// <summary>
    /// Sets the slot and loads or creates its data; it must run before Start and before any save,
    /// since both use CurrentData and PlayerID. playerName, comName and isMale are only used when
    /// no file exists yet for the slot.
    /// </summary>
    public void InitWithID(int playerID, string playerName, string comName, bool isMale)
    {
        PlayerID = playerID;

        string path = GetPlayerPath(playerID);
        // No file at the slot path means a new game, built from defaults; otherwise the saved JSON
        // is loaded as is.
        if (!Tools.IsFileExist(path))
        {
            //不存在该路径,说明是新档
            CurrentData = new PlayerFile()
            {
                isMale = isMale,
                name = playerName,
                companyName = comName,
                currentTime = ConstantData.DEFAULT_TIME,
                currentMoney = ConstantData.DEFAULT_MONEY,
                currentSC = ConstantData.DEFAULT_SC,
                currentFan = ConstantData.DEFAULT_FAN,
                workPlaceID = ConstantData.DEFAULT_WP,
                skilList = GameSkillManager.Instance.CreateDefaultSkillList(),
                unlockPlatform = string.Empty,
                unlockTheme = string.Empty,
                unlockGenre = string.Empty,
                stuffList = new List<Stuff>(),
                CurrentFindStuff = null,
                CurResearchSkill = string.Empty,
                CurTrainning = string.Empty,
                leftFreeDrawTime = ConstantData.MAX_FREE_DRAW_STUFF_TIME,
                lastPlayTime = Tools.GetCurrentTimeStamp(),
                HeadHunterTime = 0,
                CurrentDevGame = null,
                CurrentDevGameTime = 0,
                CurrentSaleGame = string.Empty,
                CumulativeIncom = 0,
                CurMonthIncome = 0,
                GoodGameCount = 0,
                CurrentTrendID = 0,
                TrendRemainTime = 0,
                CurrentPopular = 0,
                PopularRemainTime = 0,
                CurrentIndustyTrend = 0,
                YearOfIndustyTrend = 0,
                MarketRelate = string.Empty,
                historyStrs = new List<string>(),
                unlockArchieve = new List<int>(),
                isUnlockTrainning = false,
                TutorialStep = 0,
                BankruptTime = 0,
                CurrentLoan = string.Empty,
                LastNews = string.Empty,
                isBreak = false,
                fame = 0,
                rankFame = string.Empty,
                isDead = false,
                betRelate = string.Empty,
                lotteryRelate = string.Empty,
                boostCardLeftTime = 0,
                doubleCardLeftTime = 0,
                ArchievementRelate = string.Empty,
                isCheat = false
            };

            // These setters encode the starting unlock lists into '-' joined strings without
            // saving; the delayed first save below writes them.
            UnlockTheme = GameSkillManager.Instance.UnlockTheme;
            UnlockGenre = GameSkillManager.Instance.UnlockGenre;
        }
        else
        {
            string jsonStr = Tools.ReadFile(path, true);

            CurrentData = JsonUtility.FromJson<PlayerFile>(jsonStr);

            GameSkillManager.Instance.UpdateSkillList();
        }

        // The clock resumes from the saved time, which SavePlayerFile later reads back through
        // CurrentTimeInInt.
        Singleton<GameTimeLoop>.Instance.StartWithTime(CurrentData.currentTime);
        // The first save is delayed a tenth of a second, so the time loop and the spawned
        // managers are ready before SavePlayerFile reads them.
        StartCoroutine(SaveFileWithTime());
    }

    /// <summary>
    /// Waits 0.1 s of scaled game time, then performs the first save.
    /// </summary>
    IEnumerator SaveFileWithTime()
    {
        yield return new WaitForSeconds(0.1f);
        SavePlayerFile();
    }

    /// <summary>
    /// 通过档案栏id获取文件路径
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private string GetPlayerPath(int index)
    {
        // Example: slot 2 gives persistentDataPath + "/" + JSON_PLAYER_PATH + "2.json"; with
        // PlayerID still -1 the name would end in "-1.json".
        return Application.persistentDataPath + "/" + ConstantData.JSON_PLAYER_PATH + index + ".json";
    }

    /// <summary>
    /// 保存player文件到本地
    /// </summary>
    private void SavePlayerFile()
    {
        // Hands the stored skill list to the skill manager before anything is written.
        GameSkillManager.Instance.UpdateSkillList(CurrentData.skilList);

        //设定最近登录时间戳
        if (Tools.isAnotherDay(CurrentData.lastPlayTime))
        {
            SetAnotherDay();
        }
        // lastPlayTime is replaced only after the day check above, so the first save on a new day
        // still sees the old stamp and resets the daily counters exactly once.
        CurrentData.currentTime = Singleton<GameTimeLoop>.Instance.CurrentTimeInInt;
        CurrentData.lastPlayTime = Tools.GetCurrentTimeStamp();

        string path = GetPlayerPath(PlayerID);
        // The whole PlayerFile is serialized pretty-printed by JsonUtility and written over the
        // slot file on every save.
        string jsonStr = JsonUtility.ToJson(CurrentData, true);
        Tools.SaveFile(path, jsonStr);
    }

    /// <summary>
    /// 自动保存
    /// </summary>
    /// <param name="time"></param>
    private void AutoSavePlayerFile(GameTimeLoop.FormatTime time)
    {
        // Stores the tick's time; SavePlayerFile then sets currentTime again from
        // GameTimeLoop.CurrentTimeInInt.
        CurrentData.currentTime = time.mTime;
        SavePlayerFile();
    }

    //游戏跨天时设置次日内容
    private void SetAnotherDay()
    {
        // Daily allowances return to their start values: free draws go to the maximum and
        // head-hunter uses to 0. The betting, lottery and LiverRelate managers each return their
        // reset state string, which is stored here.
        CurrentData.leftFreeDrawTime = ConstantData.MAX_FREE_DRAW_STUFF_TIME;
        CurrentData.HeadHunterTime = 0;
        //重置赌博赠送的次数
        CurrentData.betRelate = Singleton<BettingManager>.Instance.ResetPosition();
        CurrentData.lotteryRelate = Singleton<LotteryManager>.Instance.ResetLeftTime();
        CurrentData.LiverRelate = Singleton<LiverpoorManager>.Instance.ResetLeftTime();
    }
    #region 玩家数值相关
    /// <summary>
    /// 玩家赚钱
    /// </summary>
    /// <param name="money"></param>
    public void AddPlayerMoney(int money)
    {
        // Order: change the balance, notify listeners with the new total, record the signed amount
        // for finance, then save.
        CurrentData.currentMoney += money;
        onMoneyChange.Invoke(CurrentData.currentMoney);
        //记录财务时间
        Singleton<PanelSales>.Instance.OnFinacialUpdate(money);
        SavePlayerFile();
    }
    /// <summary>
    /// 玩家花钱
    /// </summary>
    /// <param name="money"></param>
    public void MinusPlayerMoney(int money)
    {
        CurrentData.currentMoney -= money;
        // Bankruptcy fires only on the first drop below the line; isBreak stays true until Relive
        // clears it, so further spending neither counts again nor reopens the dialog. Example:
        // with the balance 10 above the line, spending 20 leaves it 10 below and triggers it once.
        if (CurrentData.currentMoney < ConstantData.BANKRUPT_MONEY_LINE && !CurrentData.isBreak)
        {
            CurrentData.isBreak = true;
            //影响破产次数
            Bankrupting();

            Singleton<DialogManager>.Instance.ShowBankrupt();
        }
        onMoneyChange.Invoke(CurrentData.currentMoney);
        //记录财务时间
        Singleton<PanelSales>.Instance.OnFinacialUpdate(-money);
        SavePlayerFile();
    }

    //每天都重置
    public int LeftFreeDrawStuffTime { get { return CurrentData.leftFreeDrawTime; } }
    /// <summary>
    /// 使用一次一次每日免费抽卡
    /// </summary>
    public void DrawStuffFree()
    {
        // Decrements without a floor; SetAnotherDay restores the maximum on the next day.
        CurrentData.leftFreeDrawTime--;
        SavePlayerFile();
    }

    /// <summary>
    /// 每天刷新
    /// </summary>
    public int HeadHunterTime { get { return CurrentData.HeadHunterTime; } }
    /// <summary>
    /// 猎头寻找人才
    /// </summary>
    /// <param name="price"></param>
    public void HeadHunter(int price)
    {
        // The use is counted before the charge; MinusPlayerMoney does the save and may start a
        // bankruptcy.
        CurrentData.HeadHunterTime++;
        MinusPlayerMoney(price);
    }

    /// <summary>
    /// 是否员工人数满
    /// </summary>
    public bool IsStuffMax
    {
        get
        {
            // Capacity comes from the current workplace; e.g. a max of 5 with 5 staff gives true.
            int maxStuff = Singleton<WorkPlaceManager>.Instance.GetInfoWithID(CurrentData.workPlaceID).maxStuff;
            return CurrentData.stuffList.Count >= maxStuff;
        }
    }

    /// <summary>
    /// 玩家雇佣员工
    /// </summary>
    public void HireStuff(Stuff stuffInfo)
    {
        // On a full team the hire is a silent no-op with no save.
        if (!IsStuffMax)
        {
            // Staff hired after PurchaseTranning get the same buff that purchase gave the existing
            // team, so each staff member receives it once; CheckMax runs after the abilities are
            // added.
            if (isUnlockTrainning)
            {
                //如果有清华的培训能力,在员工入职时加上,重新把能力值刷到满
                stuffInfo.codeAbility += TrainPurchase.BuffCode;
                stuffInfo.designAbility += TrainPurchase.BuffDesgin;
                stuffInfo.artAbility += TrainPurchase.BuffArt;
                stuffInfo.CheckMax();
            }
            CurrentData.stuffList.Add(stuffInfo);
            SavePlayerFile();
        }
    }
    /// <summary>
    /// 解雇员工
    /// </summary>
    /// <param name="id">员工id</param>
    public void FireStuff(int id)
    {
        // Removes the first entry with the id and stops; an unknown id changes nothing and skips
        // the save.
        for(int i = 0; i < CurrentData.stuffList.Count; i++)
        {
            Stuff info = CurrentData.stuffList[i];
            if (info.id == id)
            {
                CurrentData.stuffList.RemoveAt(i);
                // The background panel is handed the removed entry.
                Singleton<PanelBackgroud>.Instance.RemoveStuff(info);
                SavePlayerFile();
                break;
            }
        }
    }

    /// <summary>
    /// 当前查看的员工详情
    /// </summary>
    public Stuff CurrentFindStuff
    {
        get { return CurrentData.CurrentFindStuff; }
        set
        {
            // Any assignment, null included, is saved at once.
            CurrentData.CurrentFindStuff = value;
            SavePlayerFile();
        }
    }

    /// <summary>
    /// 发工资
    /// </summary>
    /// <returns>本月员工总工资</returns>
    public int GetStuffPayment(bool withMonth = false)
    {
        // Example: salaries 100 and 250 return 350. With withMonth true each staff member's
        // workMonth also rises by one; there is no save here, so the next save writes that change.
        int totalSalary = 0;
        for(int i = 0; i < CurrentData.stuffList.Count; i++)
        {
            totalSalary += CurrentData.stuffList[i].Salary;
            if (withMonth)
            {
                CurrentData.stuffList[i].workMonth++;
            }
        }
        return totalSalary;
    }
    /// <summary>
    /// 提升员工薪资
    /// </summary>
    public void RaiseEmployee()
    {
        for (int i = 0; i < CurrentData.stuffList.Count; i++)
        {
            // RaiseSalary runs on every staff member, followed by a single save.
            CurrentData.stuffList[i].RaiseSalary();
        }
        SavePlayerFile();
    }

    public void PurchaseWorkPlace(WorkPlace info)
    {
        // A zero purchaseID, or purchases being disallowed, pays for the workplace in game: money
        // and SC are deducted, listeners are told and the workplace switches, with no save in this
        // branch. Otherwise the shop item flow starts and the workplace is not changed here.
        if (info.purchaseID == 0 || !ConstantData.IS_ALLOW_PURCHASE)
        {
            CurrentData.currentMoney -= info.unlockMoney;
            CurrentData.currentSC -= info.unlockSC;
            onMoneyChange.Invoke(CurrentData.currentMoney);
            onSCPointChange.Invoke(CurrentData.currentSC);
            CurrentData.workPlaceID = info.id;
        }
        else
        {
            Singleton<ShopManager>.Instance.PurchaseShopItem(30001);
        }
    }
    public void UpdateWorkPlaceID(int id)
    {
        // Switches the workplace with no cost, event or save.
        CurrentData.workPlaceID = id;
    }

    /// <summary>
    /// Raised with the new money total after each change made through this class.
    /// </summary>
    public MoneyChangeEvent onMoneyChange;

    public void AddSCPoint(int point)
    {
        CurrentData.currentSC += point;
        onSCPointChange.Invoke(CurrentData.currentSC);
        SavePlayerFile();
    }
    public void MinusSCPoint(int point)
    {
        CurrentData.currentSC -= point;
        // Spending more SC than is held leaves 0, e.g. 50 minus 80 gives 0; AddSCPoint has no such
        // clamp.
        CurrentData.currentSC = CurrentData.currentSC < 0 ? 0 : CurrentData.currentSC;
        onSCPointChange.Invoke(CurrentData.currentSC);
        SavePlayerFile();
    }
    public SCPointChangeEvent onSCPointChange;

    /// <summary>
    /// 当前研究技能
    /// </summary>
    public ResearchInfo CurResearchInfo
    {
        get {
            // Stored as "type|id|researchTime", e.g. type 1, id 5, 3 ticks is "1|5|3". A string
            // without '|', such as a new save's empty string, means no research, and null is
            // returned.
            if (CurrentData.CurResearchSkill.Contains("|"))
            {
                var str = CurrentData.CurResearchSkill.Split('|');
                var info = new ResearchInfo()
                {
                    type = (GameSKillType)int.Parse(str[0]),
                    id = int.Parse(str[1]),
                    researchTime = int.Parse(str[2])
                };
                return info;
            }
            else
            {
                return null;
            }
        }
        set
        {
            // Writes the same format. value must not be null, because clearing is done by
            // FinishCurResearch writing an empty string directly.
            var str = (int)value.type + "|" + value.id + "|" + value.researchTime;
            CurrentData.CurResearchSkill = str;
            SavePlayerFile();
        }
    }
    /// <summary>
    /// //研究完成
    /// </summary>
    public void FinishCurResearch()
    {
        // Needs a research in progress. The finished id is written into skilList at the index of
        // its skill type, so that list holds one entry per type.
        var info = CurResearchInfo;
        CurrentData.skilList[(int)info.type] = info.id;
        CurrentData.CurResearchSkill = string.Empty;
        // Only genre and theme research also unlock further entries through GameSkillManager.
        if (info.type == GameSKillType.Genre || info.type == GameSKillType.Theme)
        {
            //根据已开发的游戏类型与主题开启新的
            GameSkillManager.Instance.FinishThemeOGenre(info);
        }
        SavePlayerFile();
    }

    /// <summary>
    /// 已解锁的游戏主题
    /// </summary>
    public List<int> UnlockTheme
    {
        // Encoded as a '-' joined string via Tools. Neither setter saves, so the next
        // SavePlayerFile writes the change. Each get builds a new list, so edits to it only count
        // once they are assigned back.
        set { CurrentData.unlockTheme = Tools.ListToString(value, '-'); }
        get { return Tools.StringToList(CurrentData.unlockTheme, '-'); }
    }
    /// <summary>
    /// 已解锁的游戏类型
    /// </summary>
    public List<int> UnlockGenre
    {
        set { CurrentData.unlockGenre = Tools.ListToString(value, '-'); }
        get { return Tools.StringToList(CurrentData.unlockGenre, '-'); }
    }
    /// <summary>
    /// 已解锁的游戏平台
    /// </summary>
    public List<int> ActivePlatform
    {
        get
        {
            List<int> tempList = new List<int>();
            // An empty string gives an empty list; "1-3" gives [1, 3].
            if (!string.IsNullOrEmpty(CurrentData.unlockPlatform))
            {
                string[] platformStr = CurrentData.unlockPlatform.Split('-');
                foreach (var str in platformStr)
                {
                    tempList.Add(int.Parse(str));
                }
            }
            return tempList;
        }
        set
        {
            string tempStr = string.Empty;
            // Puts '-' only between items: [1, 3] becomes "1-3", and an empty list becomes an
            // empty string.
            foreach(var item in value)
            {
                if (!string.IsNullOrEmpty(tempStr))
                {
                    tempStr += "-";
                }
                tempStr += item.ToString();
            }
            CurrentData.unlockPlatform = tempStr;
            SavePlayerFile();
        }
    }
    //成就相关
    public string Archievement
    {
        get { return CurrentData.ArchievementRelate; }
        set
        {
            // Stored as given and saved.
            CurrentData.ArchievementRelate = value;
            SavePlayerFile();
        }
    }
    /// <summary>
    /// 曾经是否解锁过成就
    /// </summary>
    public bool IsArchieveUnlockEver()
    {
        return CurrentData.unlockArchieve.Count > 0;
    }
    /// <summary>
    /// 当前成就是否解锁过
    /// </summary>
    public bool IsArchieveUnlock(int id)
    {
        return CurrentData.unlockArchieve.Contains(id);
    }
    public void UnlockArchievement(Archievement info)
    {
        // A repeated id is ignored, so fame and the SC reward are granted once per achievement;
        // AddSCPoint does the save.
        if (!CurrentData.unlockArchieve.Contains(info.id))
        {
            CurrentData.unlockArchieve.Add(info.id);
            CurrentData.fame += info.fame;
            AddSCPoint(info.rewardSC);
        }
    }

    /// <summary>
    /// 当前游戏开发对象
    /// </summary>
    public GameDevelop CurrentDevGame
    {
        get { return CurrentData.CurrentDevGame; }
        set
        {
            CurrentData.CurrentDevGame = value;
            // Assigning a game, or null after release, restarts progress at 0.
            CurrentData.CurrentDevGameTime = 0;
            SavePlayerFile();
        }
    }
    /// <summary>
    /// 当前开发游戏进度
    /// </summary>
    public int CurrentDevGameTime
    {
        get { return CurrentData.CurrentDevGameTime; }
        set
        {
            CurrentData.CurrentDevGameTime = value;
            SavePlayerFile();
        }
    }
    /// <summary>
    /// 发布游戏
    /// </summary>
    /// <param name="gameHistory"></param>
    public void RelaseGame(GameHistory gameHistory)
    {
        // HistoryManager returns the updated history strings, which replace the stored ones.
        CurrentData.historyStrs = Singleton<HistoryManager>.Instance.ReleaseGame(gameHistory);
        //设置游戏发布后发售逻辑
        var tempList = CurSallingGame;
        // CurSallingGame returns a parsed copy, so the new entry only sticks because the list is
        // assigned back below.
        tempList.Add(new SaleInfo()
        {
            gameID = gameHistory.id,
            step = 0,
            saleCount = 0
        });
        // A game whose overall comment reaches GOOD_GAME_RANK adds to GoodGameCount.
        if (gameHistory.CommentAll >= ConstantData.GOOD_GAME_RANK)
        {
            CurrentData.GoodGameCount++;
        }
        // This assignment and the clearing of CurrentDevGame each save on their own, as does the
        // last line.
        CurSallingGame = tempList;
        CurrentDevGame = null;

        //记录发售游戏次数
        Singleton<ArchieveManager>.Instance.CheckCommentCount();
        SavePlayerFile();
    }

    /// <summary>
    /// 当前trend ID
    /// </summary>
    public int CurrentTrendID { get { return CurrentData.CurrentTrendID; } }
    /// <summary>
    /// 游戏中trend剩余时间
    /// </summary>
    public int RemainTrendTime { get { return CurrentData.TrendRemainTime; } }

    /// <summary>
    /// 开始一个游戏趋势
    /// </summary>
    /// <param name="trendID"></param>
    /// <param name="latestTime"></param>
    public void StartTrend(int trendID, int latestTime)
    {
        CurrentData.CurrentTrendID = trendID;
        CurrentData.TrendRemainTime = latestTime;
        SavePlayerFile();
    }
    /// <summary>
    /// 每月更新游戏趋势剩余时间
    /// </summary>
    public void UpdateTrend()
    {
        // Example: 1 remaining becomes 0, and the trend id is reset to 0; later calls keep
        // counting below 0 while the id stays 0.
        CurrentData.TrendRemainTime--;
        if (CurrentData.TrendRemainTime <= 0)
        {
            CurrentData.CurrentTrendID = 0;
        }
        SavePlayerFile();
    }

    public int CurrentPopular { get { return CurrentData.CurrentPopular; } }
    public int RemainPopularTime { get { return CurrentData.PopularRemainTime; } }
    public void StartPopular(int popularID, int latestTime)
    {
        // Unlike StartTrend this doesn't save; the next save writes it.
        CurrentData.CurrentPopular = popularID;
        CurrentData.PopularRemainTime = latestTime;
    }
    public void UpdatePopular()
    {

        // Same countdown as UpdateTrend: at 0 or below the popular id becomes 0.
        CurrentData.PopularRemainTime--;
        if (CurrentData.PopularRemainTime <= 0)
        {
            CurrentData.CurrentPopular = 0;
        }
        SavePlayerFile();
    }

    public int CurrentIndustryTrend { get { return CurrentData.CurrentIndustyTrend; } }
    public int YearOfIndustyTrend { get { return CurrentData.YearOfIndustyTrend; } }
    public void StartIndustyTrend(int trendID, int year)
    {
        // Not saved here; the next save writes it.
        CurrentData.CurrentIndustyTrend = trendID;
        CurrentData.YearOfIndustyTrend = year;
    }
    public void UpdateIndustryTrend(int year)
    {
        // Cleared once the given year passes the stored one, e.g. stored 3 and year 4; within the
        // same year the trend is kept.
        if (CurrentData.YearOfIndustyTrend < year)
        {
            CurrentData.CurrentIndustyTrend = 0;
            CurrentData.YearOfIndustyTrend = 0;
        }
        SavePlayerFile();
    }

    public string MarketRelate
    {
        get { return CurrentData.MarketRelate; }
        set
        {
            CurrentData.MarketRelate = value;
            SavePlayerFile();
        }
    }

    /// <summary>
    /// 当前粉丝数
    /// </summary>
    public int CurrentFans
    {
        get { return CurrentData.currentFan; }
    }

    /// <summary>
    /// 粉丝流失
    /// </summary>
    public void MinusFans(int fans)
    {
        CurrentData.currentFan -= fans;
        // Clamped at 0: 10 fans minus 25 leaves 0.
        CurrentData.currentFan = CurrentData.currentFan > 0 ? CurrentData.currentFan : 0;
        onFansChange.Invoke(CurrentData.currentFan);
        SavePlayerFile();
    }
    /// <summary>
    /// 粉丝增加
    /// </summary>
    /// <param name="fans"></param>
    public void AddFans(int fans)
    {
        CurrentData.currentFan += fans;
        // Also clamped, so a negative argument can't push the count below 0.
        CurrentData.currentFan = CurrentData.currentFan > 0 ? CurrentData.currentFan : 0;
        onFansChange.Invoke(CurrentData.currentFan);
        SavePlayerFile();
    }
    /// <summary>
    /// Fan listeners reuse the money event type and receive the new fan total.
    /// </summary>
    public MoneyChangeEvent onFansChange;

    /// <summary>
    /// 增加游戏内小时
    /// </summary>
    /// <param name="time"></param>
    public void AddBoostTime(int time)
    {
        Debug.Log("PlayerData AddBoostTime");
        // Each unit of time adds 12 to the counter, e.g. 2 adds 24; UpdateBoostTime takes off one
        // per call and stops at 0.
        CurrentData.boostCardLeftTime += time * 12;
        SavePlayerFile();
    }
    public void UpdateBoostTime()
    {
        CurrentData.boostCardLeftTime--;
        CurrentData.boostCardLeftTime = CurrentData.boostCardLeftTime > 0 ? CurrentData.boostCardLeftTime : 0;
        SavePlayerFile();
    }
    public void AddDoubleTime(int time)
    {
        // Same scale as AddBoostTime; UpdateDoubleTime counts it down one per call to a floor of
        // 0.
        CurrentData.doubleCardLeftTime += time * 12;
        SavePlayerFile();
    }
    public void UpdateDoubleTime()
    {
        CurrentData.doubleCardLeftTime--;
        CurrentData.doubleCardLeftTime = CurrentData.doubleCardLeftTime > 0 ? CurrentData.doubleCardLeftTime : 0;
        SavePlayerFile();
    }

    public TrainningInfo CurTrainningInfo
    {
        get {
            // Stored as "trainID|stuffID|trainTime", e.g. "2|7|0"; a string with no '|' means no
            // training and gives null.
            if (CurrentData.CurTrainning.Contains("|"))
            {
                var str = CurrentData.CurTrainning.Split('|');
                var info = new TrainningInfo()
                {
                    trainID = int.Parse(str[0]),
                    stuffID = int.Parse(str[1]),
                    trainTime = int.Parse(str[2])
                };
                return info;
            }
            else
            {
                return null;
            }
        }
        set
        {
            var tempStr = string.Empty;
            // null clears the training to an empty string.
            if (value != null)
            {
                tempStr = value.trainID + "|" + value.stuffID + "|" + value.trainTime;
            }
            CurrentData.CurTrainning = tempStr;
            SavePlayerFile();
        }
    }
    public void FinishCurTrainning()
    {
        var info = CurTrainningInfo;

        // There is nothing to finish without a stored training.
        if (info == null)
        {
            return;
        }

        //增加数据
        for (int i = 0; i < CurrentData.stuffList.Count; i++)
        {
            var stuffInfo = CurrentData.stuffList[i];
            //是该员工
            if (stuffInfo.id == info.stuffID)
            {
                var trainInfo = Singleton<TrainningManager>.Instance.trainDict[info.trainID];
                var trainList = stuffInfo.Train;
                // The Train list is indexed by training type and holds the level reached; it is
                // read, changed and written back through the Train property.
                trainList[(int)trainInfo.mType] = trainInfo.level;
                stuffInfo.Train = trainList;
                // Ability gains come from the training entry, and CheckMax runs after they are
                // added.
                stuffInfo.codeAbility += trainInfo.codeAbUp;
                stuffInfo.artAbility += trainInfo.artAbUp;
                stuffInfo.designAbility += trainInfo.designAbUp;
                CurrentData.stuffList[i] = stuffInfo;
                stuffInfo.CheckMax();
                break;
            }
        }

        // Clearing through the setter saves once, and the next line saves again.
        CurTrainningInfo = null;
        SavePlayerFile();
    }

    /// <summary>
    /// 是否购买清华进修链接
    /// </summary>
    public bool isUnlockTrainning
    {
        get { return CurrentData.isUnlockTrainning; }
    }
    public void PurchaseTranning()
    {
        // When real purchases are disabled the unlock costs 300 SC, clamped at 0 by MinusSCPoint;
        // otherwise no SC is taken here.
        if (!ConstantData.IS_ALLOW_PURCHASE)
        {
            MinusSCPoint(300);
        }
        // From here on HireStuff gives new hires the same buff, while this loop gives it to staff
        // already on the team, with a save after each one.
        CurrentData.isUnlockTrainning = true;
        //解锁后将所有员工数值加满
        for (int i = 0; i < CurrentData.stuffList.Count; i++)
        {
            var info = CurrentData.stuffList[i];
            info.codeAbility += TrainPurchase.BuffCode;
            info.designAbility += TrainPurchase.BuffDesgin;
            info.artAbility += TrainPurchase.BuffArt;
            info.CheckMax();
            CurrentData.stuffList[i] = info;
            SavePlayerFile();
        }
    }

    /// <summary>
    /// 高分游戏数量
    /// </summary>
    public int GoodGameCount { get { return CurrentData.GoodGameCount; } }
    /// <summary>
    /// 累计收益
    /// </summary>
    public long CumulativeIncom { get { return CurrentData.CumulativeIncom; } }
    /// <summary>
    /// 增加累计资金
    /// </summary>
    public void AddCumulativeIncome(int money)
    {
        // The lifetime total is a long, so it can grow past int range; AddPlayerMoney then updates
        // the balance and saves.
        CurrentData.CumulativeIncom += money;
        AddPlayerMoney(money);
    }
    /// <summary>
    /// 当月游戏收益
    /// </summary>
    public int CurMonthIncome { get { return CurrentData.CurMonthIncome; }
        set
        {
            CurrentData.CurMonthIncome = value;
            SavePlayerFile();
        }
    }


    /// <summary>
    /// 当前正在销售的游戏
    /// </summary>
    public List<SaleInfo> CurSallingGame
    {
        get
        {
            var infoList = new List<SaleInfo>();
            // Entries are joined with '|', each as "gameID-step-saleCount-recordStep"; e.g.
            // "5-0-0-0|7-2-100-1" gives two games. A string without '-' gives an empty list, and
            // every entry must have all four fields.
            if (!string.IsNullOrEmpty(CurrentData.CurrentSaleGame) && CurrentData.CurrentSaleGame.Contains("-"))
            {
                string[] gameList = CurrentData.CurrentSaleGame.Split('|');
                foreach (var item in gameList)
                {
                    string[] game = item.Split('-');
                    SaleInfo info = new SaleInfo()
                    {
                        gameID = int.Parse(game[0]),
                        step = int.Parse(game[1]),
                        saleCount = int.Parse(game[2]),
                        recordStep = int.Parse(game[3])
                    };
                    infoList.Add(info);
                }
            }
            return infoList;
        }
        set
        {
            string tempStr = string.Empty;
            for (int i = 0; i < value.Count; i++)
            {
                if (i != 0)
                {
                    tempStr += "|";
                }
                // RelaseGame creates entries with recordStep left at 0, so they encode as
                // "id-0-0-0".
                tempStr += value[i].gameID + "-" + value[i].step + "-" + value[i].saleCount + "-" + value[i].recordStep;
            }
            CurrentData.CurrentSaleGame = tempStr;
            SavePlayerFile();
        }
    }

    /// <summary>
    /// 破产次数
    /// </summary>
    public int BankruptCount { get { return CurrentData.BankruptTime; } }
    /// <summary>
    /// 破产计数
    /// </summary>
    public void Bankrupting()
    {
        // Only counts; MinusPlayerMoney calls it when the balance first drops below the bankruptcy
        // line.
        CurrentData.BankruptTime++;
    }

    /// <summary>
    /// 用贷款复活
    /// </summary>
    public void ReliveWithLoan(Loan info)
    {
        // The loan money is credited and saved before the loan is registered and the player is
        // revived.
        AddPlayerMoney(info.money);
        Singleton<LoanManager>.Instance.StartLoan(info);

        Relive();
    }
    /// <summary>
    /// 玩家继续游戏
    /// </summary>
    public void Relive()
    {
        // Clearing isBreak lets the next drop below the line count as a new bankruptcy.
        CurrentData.isBreak = false;

        //销毁破产界面
        if (Singleton<DialogBankruptNew>.Instance)
        {
            // The bankrupt dialog is destroyed only if one exists.
            Destroy(Singleton<DialogBankruptNew>.Instance.gameObject);
        }
        SavePlayerFile();
    }
    /// <summary>
    /// 玩家破产
    /// </summary>
    public void Bankrupt()
    {
        // Order: mark the player dead, update the slot index (dead flag and last play time), save,
        // then destroy this object and its child managers. PlayerFileManager then skips this slot
        // when it picks the latest save.
        CurrentData.isDead = true;

        //更新索引文件
        Singleton<PlayerFileManager>.Instance.UpdatePlayerFile(PlayerID, CurrentData);

        SavePlayerFile();
        Destroy(gameObject);
    }

    /// <summary>
    /// 当前贷款列表
    /// </summary>
    public List<LoanInfo> CurLoanInfo
    {
        get
        {
            var infoList = new List<LoanInfo>();
            // Stored as "reward-leftTime" entries joined with '|', e.g. "500-3|200-1" gives two
            // loans; no '-', as in an empty string, gives none. CurrentLoan must be non-null,
            // which a new save ensures with string.Empty.
            if (CurrentData.CurrentLoan.Contains("-"))
            {
                string[] loanList = CurrentData.CurrentLoan.Split('|');
                foreach (var item in loanList)
                {
                    string[] data = item.Split('-');
                    LoanInfo info = new LoanInfo()
                    {
                        reward = int.Parse(data[0]),
                        leftTime = int.Parse(data[1])
                    };
                    infoList.Add(info);
                }
            }
            return infoList;
        }
        set
        {
            string tempStr = string.Empty;
            for (int i = 0; i < value.Count; i++)
            {
                if (i != 0)
                {
                    tempStr += "|";
                }
                tempStr += value[i].reward + "-" + value[i].leftTime;
            }
            CurrentData.CurrentLoan = tempStr;
            SavePlayerFile();
        }
    }

    /// <summary>
    /// 新手教程进度
    /// </summary>
    public int TutorialStep
    {
        get { return CurrentData.TutorialStep; }
        set
        {
            CurrentData.TutorialStep = value;
            SavePlayerFile();
        }
    }

    public string LastNews
    {
        get { return CurrentData.LastNews; }
        set
        {
            CurrentData.LastNews = value;
            SavePlayerFile();
        }
    }

    public List<int> CurrentRank
    {
        get
        {
            var infoList = new List<int>();

            // Scores are joined with '|'; a rank with a single score has none.
            if (!string.IsNullOrEmpty(CurrentData.rankFame))
            {
                // Example: "300|150|80" gives [300, 150, 80]; an empty string gives an empty list.
                string[] rankList = CurrentData.rankFame.Split('|');
                foreach (var item in rankList)
                {
                    infoList.Add(int.Parse(item));
                }
            }
            return infoList;
        }
        set
        {
            string tempStr = string.Empty;
            foreach(int score in value)
            {
                // Puts '|' only between scores, keeping list order.
                if (!string.IsNullOrEmpty(tempStr))
                {
                    tempStr += "|";
                }
                tempStr += score.ToString();
            }

            CurrentData.rankFame = tempStr;
            SavePlayerFile();
        }
    }

    /// <summary>
    /// These pass-through setters store the string as given and save at once; SetAnotherDay also
    /// overwrites BetRelate, LotteryRelate and LiverRelate with each manager's reset state.
    /// </summary>
    public string BetRelate
    {
        get { return CurrentData.betRelate; }
        set { CurrentData.betRelate = value; SavePlayerFile(); }
    }

    public string LotteryRelate
    {
        get { return CurrentData.lotteryRelate; }
        set { CurrentData.lotteryRelate = value; SavePlayerFile(); }
    }

    public bool IsCheat
    {
        get { return CurrentData.isCheat; }
        set { CurrentData.isCheat = value; SavePlayerFile(); }
    }

    public string LiverRelate
    {
        get { return CurrentData.LiverRelate; }
        set { CurrentData.LiverRelate = value; SavePlayerFile(); }
    }
    #endregion

    #region 类定义
    /// <summary>
    /// Parsed form of CurResearchSkill; researchTime counts ticks toward
    /// ResearchManager.ResearchTime.
    /// </summary>
    public class ResearchInfo
    {
        public GameSKillType type;
        public int id;
        public int researchTime;
    }
    /// <summary>
    /// Parsed form of CurTrainning; stuffID is matched against Stuff ids in stuffList.
    /// </summary>
    public class TrainningInfo
    {
        public int trainID;
        public int stuffID;
        public int trainTime;
    }
    /// <summary>
    /// 销售的游戏数值结构
    /// </summary>
    public class SaleInfo
    {
        public int gameID;
        public int step;
        public int saleCount;
        /// <summary>
        /// Encoded as the fourth '-' field of its sale entry.
        /// </summary>
        public int recordStep;
    }
    /// <summary>
    /// 贷款数值结构
    /// </summary>
    public class LoanInfo
    {
        public int reward;
        public int leftTime;
    }
    #endregion
}
