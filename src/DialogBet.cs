/*
 * Runs the betting dialog. On Start it lays out 58 bet areas from two prototypes and picks Chinese
 * or English widgets and strings. It then subscribes to BettingManager's time, bet, result and
 * position events and fills every part once. BettingManager holds the state, and each Update
 * method reads its current values to redraw one part. Confirm panels created by ShowConfirm report
 * successful bets back through UpdateBetSucc.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DialogBet : Singleton<DialogBet>
{
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private GameObject CountDownCN;
    [SerializeField]
    private GameObject CountDownEN;
    [SerializeField]
    Text txtCountDownCN;
    [SerializeField]
    Text txtCountDownEN;
    /// <summary>
    /// Set by InitUI to the Chinese or English countdown text, and null until then; txtLastWin
    /// below is chosen the same way.
    /// </summary>
    Text txtCountDown;
    [SerializeField]
    private GameObject LastCN;
    [SerializeField]
    private GameObject LastEN;
    [SerializeField]
    Text txtLastCN;
    [SerializeField]
    Text txtLastEN;
    Text txtLastWin;
    [SerializeField]
    Color ColorWin;
    [SerializeField]
    Color ColorLose;

    [SerializeField]
    Transform BetAreaParent;
    [SerializeField]
    BetArea BetAreaProty;
    [SerializeField]
    BetArea BetAreaProty2;
    /// <summary>
    /// Maps each area id (1 to 58) to its instance. InitBetArea fills it once, and it is later used
    /// to reset or mark areas.
    /// </summary>
    Dictionary<int, BetArea> AreaDict = new Dictionary<int, BetArea>();
    /// <summary>
    /// Column and row spacing of the first grid before being multiplied by
    /// Tools.GetScreenScaleTo1080(); X_DIS2 and Y_DIS2 do the same for the second grid.
    /// </summary>
    [SerializeField]
    float X_DIS = 162.5f;
    [SerializeField]
    float Y_DIS = 60f;
    [SerializeField]
    float X_DIS2;
    [SerializeField]
    float Y_DIS2;

    [SerializeField]
    Text descLimit;
    [SerializeField]
    Text txtLimit;
    [SerializeField]
    LockedPos[] Lockeds;
    [SerializeField]
    Transform HistoryParent;
    [SerializeField]
    GameObject HistoryProty;
    List<GameObject> HistoryList = new List<GameObject>();
    [SerializeField]
    Text txtHistory;

    [SerializeField]
    GameObject descCn;
    [SerializeField]
    GameObject descEn;

    [SerializeField]
    PanelConfirm PanelConfirm;

    [SerializeField]
    GameObject PanelStop;
    [SerializeField]
    private Text txtStop;

    void Start()
    {
        // InitUI runs before the Update calls below because it assigns txtCountDown and
        // txtLastWin, which they write to.
        InitBetArea();
        InitUI(Singleton<ConfigSaveFile>.Instance.IsChinese);

        Singleton<BettingManager>.Instance.OnTimeUpdate.AddListener(UpdateCountDown);
        Singleton<BettingManager>.Instance.OnBetUpdate.AddListener(UpdateBetArea);
        Singleton<BettingManager>.Instance.OnBetResult.AddListener(OnBetResult);
        Singleton<BettingManager>.Instance.OnBetPositionUpdate.AddListener(CheckBetAreaStatus);

        // Opened first so a new round's stake is set, then every part is filled once now instead
        // of waiting for the first BettingManager event.
        Singleton<BettingManager>.Instance.PlayerOpen();
        UpdateCountDown();
        // CheckBetAreaStatus runs before UpdateBetArea because locking or unlocking resets each
        // slot's description. UpdateBetArea then restores the bet name and its text.
        CheckBetAreaStatus();
        UpdateBetArea();
        UpdateHistory();
        UpdateLastWin();
        UpdateLimit();
    }

    private void InitUI(bool isChinese)
    {
        CountDownCN.SetActive(isChinese);
        CountDownEN.SetActive(!isChinese);
        LastCN.SetActive(isChinese);
        LastEN.SetActive(!isChinese);
        descCn.SetActive(isChinese);
        descEn.SetActive(!isChinese);
        txtCountDown = isChinese ? txtCountDownCN : txtCountDownEN;
        txtLastWin = isChinese ? txtLastCN : txtLastEN;

        descLimit.text = isChinese ? "单注限额:" : "Single\nbetting limit";
        descLimit.fontSize = isChinese ? 32 : 24;
        txtHistory.text = isChinese ? "开奖记录" : "Lottery\nrecords";
        txtHistory.fontSize = isChinese ? 32 : 30;
        txtTitle.text = isChinese ? "科技投注站" : "Sci-tech Betting";
        txtTitle.fontSize = isChinese ? 48 : 40;

        txtStop.text = isChinese ? "停止下注" : "Stop betting";
    }


    /// <summary>
    /// Assigns ids in row-major order: 10 rows of 5 from BetAreaProty take ids 1 to 50, then 2 rows
    /// of 4 from BetAreaProty2 take 51 to 58. For example, id 7 is j = 1, i = 1, giving offset
    /// (162.5, -60) with the default spacing.
    /// </summary>
    private void InitBetArea()
    {
        int id = 1;
        for (int j = 0; j < 10; j++)
        {
            for (int i = 0; i < 5; i++)
            {
                InitBetArea(BetAreaProty, new Vector3(i * X_DIS, -j * Y_DIS), id);
                id++;
            }
        }
        for (int j = 0; j < 2; j++)
        {
            for (int i = 0; i < 4; i++)
            {
                InitBetArea(BetAreaProty2, new Vector3(i * X_DIS2, -j * Y_DIS2), id);
                id++;
            }
        }
    }


    private void InitBetArea(BetArea proty, Vector3 offset, int id)
    {
        BetArea area = Instantiate(proty, BetAreaParent);
        area.gameObject.SetActive(true);
        area.transform.position = proty.transform.position + offset * Tools.GetScreenScaleTo1080();
        area.InitWithID(id);
        // Areas already bet on this round start with SetStatus(false); OnBetResult later sets
        // every area back to true.
        if (Singleton<BettingManager>.Instance.BetList.Contains(id))
        {
            area.SetStatus(false);
        }
        AreaDict.Add(id, area);
    }

    private void UpdateLastWin()
    {
        int lastWin = Singleton<BettingManager>.Instance.LastWin;
        txtLastWin.text = lastWin.ToString();
        // A last win of zero gets the win colour.
        Color color = lastWin >= 0 ? ColorWin : ColorLose;
        txtLastWin.color = color;
        // Color is a struct, so lowering alpha here only changes this copy: the text keeps the
        // original alpha while its Outline gets 0.5.
        color.a = 0.5f;
        txtLastWin.GetComponent<Outline>().effectColor = color;
    }

    private void UpdateCountDown()
    {
        int countDown = Singleton<BettingManager>.Instance.CurrentCountDown;
        txtCountDown.text = Tools.FormatMinuteTime(countDown);
        PanelStop.SetActive(countDown <= ConstantData.BET_BLOCK_TIME);
    }

    private void UpdateLimit()
    {
        txtLimit.text = Singleton<BettingManager>.Instance.CurBetLimit.ToString();
    }

    /// <summary>
    /// Slot i shows the i-th entry of BetList, and slots beyond the list get 0, which LockedPos
    /// shows as "?". With two bets and three slots, the third shows "?".
    /// </summary>
    private void UpdateBetArea()
    {
        List<int> betList = Singleton<BettingManager>.Instance.BetList;
        for (int i = 0; i < Lockeds.Length; i++)
        {
            if (i < betList.Count)
            {
                Lockeds[i].SetPos(betList[i]);
            }
            else
            {
                Lockeds[i].SetPos(0);
            }
        }
    }

    private void CheckBetAreaStatus()
    {
        int curPos = Singleton<BettingManager>.Instance.CurBetPosition;
        for (int i = 0; i < Lockeds.Length; i++)
        {
            // The first CurBetPosition slots are unlocked. For example, curPos 2 unlocks slots 0
            // and 1 and locks the rest.
            if (i < curPos)
            {
                Lockeds[i].Unlock();
            }
            else
            {
                Lockeds[i].Locked();
            }
        }
    }

    /// <summary>
    /// Every area is re-enabled for the next round, then history, last win (through UpdateHistory)
    /// and limit are redrawn.
    /// </summary>
    private void OnBetResult(int result)
    {
        foreach(var pair in AreaDict)
        {
            pair.Value.SetStatus(true);
        }
        UpdateHistory();
        UpdateLimit();
    }

    /// <summary>
    /// Rebuilds the list from scratch. Old rows are destroyed, then GetHistory is walked from its
    /// end so the last entry becomes the first row, and SetAsLastSibling keeps the rows in creation
    /// order.
    /// </summary>
    private void UpdateHistory()
    {
        foreach (GameObject item in HistoryList)
        {
            Destroy(item);
        }
        HistoryList.Clear();
        List<int> history = Singleton<BettingManager>.Instance.GetHistory();
        for (int i = history.Count - 1;i>=0;i--)
        {
            int value = history[i];
            GameObject item = Instantiate(HistoryProty, HistoryParent);
            item.SetActive(true);
            item.GetComponentInChildren<Text>().text = value.ToString();
            item.transform.SetAsLastSibling();
            HistoryList.Add(item);
        }
        UpdateLastWin();
    }

    /// <summary>
    /// Each call clones the template panel into its parent, so several confirm panels can exist at
    /// once; each one destroys itself when its button is pressed.
    /// </summary>
    public void ShowConfirm(int id)
    {
        PanelConfirm item = Instantiate(PanelConfirm, PanelConfirm.transform.parent);
        item.gameObject.SetActive(true);
        item.InitWithPos(id);
    }

    public void UpdateBetSucc(int id)
    {
        if (AreaDict.ContainsKey(id))
        {
            AreaDict[id].SetBetSucc();
        }
    }
}
