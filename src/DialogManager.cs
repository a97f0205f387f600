/*
 * Opens each game dialog by instantiating a serialized prefab as a child of this singleton's
 * transform, so its children are the open dialogs. IsStopDialogExist scans those children for an
 * active dialog that stops the game, and CheckStop pauses or resumes the game time loop from that.
 * News, hints, achievements, notices and bankruptcy go through ShowDialogWithStream, which queues
 * them so one is shown at a time and none appears while a game-stopping dialog is open. The
 * progress screen is found by its object name, "DialogProcessing", so it can be spared by
 * RemoveAllDialog or replaced by the game ready or finish panels.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Spine;
using GameAnalyticsSDK;
using UnityEngine.UI;
using UnityEngine.Events;

public class DialogManager : Singleton<DialogManager>
{
    /// <summary>
    /// Stops the game time loop while any game-stopping dialog is open and restarts it otherwise,
    /// reflecting only the dialogs present at the moment it is called.
    /// </summary>
    public void CheckStop()
    {
        bool isStop = IsStopDialogExist();
        Singleton<GameTimeLoop>.Instance.IsLoopStart = !isStop;
    }

    /// <summary>
    /// Returns true at the first child whose DialogBase is active and flagged IsStopGame; children
    /// without DialogBase, or hidden ones such as queued dialogs, are ignored.
    /// </summary>
    public bool IsStopDialogExist()
    {
        bool isExist = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trans = transform.GetChild(i);
            DialogBase panelItem = trans.GetComponent<DialogBase>();
            if (panelItem != null && panelItem.gameObject.activeSelf && panelItem.IsStopGame)
            {
                isExist = true;
                break;
            }
        }
        return isExist;
    }

    [SerializeField]
    GameObject CreateFileProty;
    public void ShowCreateFile()
    {
        Instantiate(CreateFileProty, transform);
    }

    /// <summary>
    /// Unity defers Destroy to the end of the frame, so the children stay in place and the index
    /// loop reaches each one. With withProcessing false the progress screen is kept. CurrentWindow
    /// is cleared so the queue does not wait on a window that is going away.
    /// </summary>
    public void RemoveAllDialog(bool withProcessing = true)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trans = transform.GetChild(i);
            if (trans)
            {
				if (!withProcessing && trans.name == "DialogProcessing")
				{
					continue;
				}
                Destroy(trans.gameObject);
            }
        }
        CurrentWindow = null;
    }

    /// <summary>
    /// Removes the progress screen if one is present; nothing happens when none exists.
    /// </summary>
    void DeleteProcessing()
    {
        var processing = transform.Find("DialogProcessing");
        if (processing)
            Destroy(processing.gameObject);
    }

    [SerializeField]
    GameObject DevelopGameProty;
    public void ShowDevelopGame()
    {
        Instantiate(DevelopGameProty, transform);
    }

    [SerializeField]
    PanelResearch ResearchProty;
    /// <summary>
    /// Opens the research panel on the given skill category, theme by default.
    /// </summary>
    public void ShowResearch(GameSKillType type = GameSKillType.Theme)
    {
        PanelResearch research = Instantiate(ResearchProty, transform);
        research.StartWith(type);
    }

    [SerializeField]
    GameObject HireStuffProty;
    public void ShowHireStuff()
    {
        Instantiate(HireStuffProty, transform);
    }

    [SerializeField]
    GameObject WorkPlaceProty;
    public void ShowWorkPlace()
    {
        Instantiate(WorkPlaceProty, transform);
    }

    [SerializeField]
    GameObject ArchieveProty;
    /// <summary>
    /// Without isWait, the achievement dialog is hidden only when another streamed window is
    /// current, but it is not made current until no stopping dialog remains.
    /// </summary>
    public void ShowArhieveDialog(Archievement info)
    {
        var archieveDialog = Instantiate(ArchieveProty, transform);
        archieveDialog.GetComponent<PanelArchieve>().InitWithInfo(info);
        StartCoroutine(ShowDialogWithStream(archieveDialog, false));
    }

    [SerializeField]
    GameObject ShopProty;
    public void ShowShop()
    {
        // Does nothing when purchases are disabled in ConstantData.
        if (!ConstantData.IS_ALLOW_PURCHASE)
        {
            return;
        }
        Instantiate(ShopProty, transform);
    }

    [SerializeField]
    PanelGameReady GameReadyProty;
    public void ShowGameReady(GameDevelop develop)
    {
        // This and ShowGameFinish remove the progress screen first so the new panel takes its
        // place.
        DeleteProcessing();
        PanelGameReady readyPanel = Instantiate(GameReadyProty, transform);
        readyPanel.InitWithGameInfo(develop);
    }

    [SerializeField]
    DialogFinishMaking FinishMakingProty;
    public void ShowGameFinish(GameDevelop develop)
    {
        DeleteProcessing();
        DialogFinishMaking makingPanel = Instantiate(FinishMakingProty, transform);
        makingPanel.InitWithGameInfo(develop);
    }

    [SerializeField]
    GameReviews ReviewProty;
    public void ShowGameReview(GameDevelop develop)
    {
        GameReviews reviewPanel = Instantiate(ReviewProty, transform);
        reviewPanel.InitWithGameRelease(develop);
    }

    [SerializeField]
    PanelNews NewsProty;
    /// <summary>
    /// News uses isWait, so it stays hidden while a game-stopping dialog or another streamed window
    /// is open.
    /// </summary>
    public void ShowNewsPanel(string content)
    {
        PanelNews newsPanel = Instantiate(NewsProty, transform);
        newsPanel.InitWithInfo(content);
        StartCoroutine(ShowDialogWithStream(newsPanel.gameObject, true));
    }

    [SerializeField]
    PanelMarket MarketProty;
    public void ShowMarket()
    {
        Instantiate(MarketProty, transform);
    }

    [SerializeField]
    DialogArchievement DialogArchieveProty;
    public void ShowArchievement()
    {
        Instantiate(DialogArchieveProty, transform);
    }

    [SerializeField]
    DialogTranning TrainningProty;
    public void ShowTrainning(int stuffID = 0)
    {
        DialogTranning train = Instantiate(TrainningProty, transform);
        train.InitWithStuffID(stuffID);
    }

    [SerializeField]
    DialogSetting SettingProty;
    public void ShowSetting()
    {
        Instantiate(SettingProty, transform);
    }

    [SerializeField]
    DialogProcessing ProcessingProty;
    public void ShowProcessing(ProcessingType type, float startTime, float totalTime)
    {
        // Only one progress screen should exist, so every open dialog is cleared first, and an older
        // progress screen at once, before the new one wakes and claims the singleton.
        RemoveAllDialog();
        if (Singleton<DialogProcessing>.Instance)
        {
            DestroyImmediate(Singleton<DialogProcessing>.Instance.gameObject);
        }
        DialogProcessing processing = Instantiate(ProcessingProty, transform);
        processing.InitWithType(type, startTime, totalTime);
    }

    [SerializeField]
    DialogHistory HistoryProty;
    public void ShowHistory()
    {
        Instantiate(HistoryProty, transform);
    }

    [SerializeField]
    DialogHint HintProty;
    /// <summary>
    /// Both hint overloads queue with isWait; this one shows plain content, the other a confirm
    /// button with an action and optional title.
    /// </summary>
    public void ShowHint(string content, bool isReady = false)
    {
        DialogHint hint = Instantiate(HintProty, transform);
        hint.ShowHint(content, isReady);
        StartCoroutine(ShowDialogWithStream(hint.gameObject, true));
    }

    public void ShowHint(string content, string confrim, UnityAction action, string title = "")
    {
        DialogHint hint = Instantiate(HintProty, transform);
        hint.ShowUnlockTips(content, confrim, action, title);
        StartCoroutine(ShowDialogWithStream(hint.gameObject, true));
    }

    [SerializeField]
    DialogBankruptNew BankruptProty;
    /// <summary>
    /// Bankruptcy is queued without isWait, like achievements.
    /// </summary>
    public void ShowBankrupt()
    {
        var bankrupt = Instantiate(BankruptProty, transform);
        StartCoroutine(ShowDialogWithStream(bankrupt.gameObject));
    }

    [SerializeField]
    DialogPermit PermitProty;
    public void ShowPermit(GamePlatform info)
    {
        DialogPermit permit = Instantiate(PermitProty, transform);
        permit.InitWithInfo(info);
    }

    [SerializeField]
    DialogFire FireProty;
    public void ShowFire(Vector3 position, int stuffID)
    {
        DialogFire fire = Instantiate(FireProty, transform);
        fire.InitWithParam(position, stuffID);
    }

    [SerializeField]
    DialogFireConfirm FireConfirmProty;
    public void ShowFireConfirm(int stuffID)
    {
        DialogFireConfirm fire = Instantiate(FireConfirmProty, transform);
        fire.InitWithParam(stuffID);
    }

    [SerializeField]
    PanelTutorial TutorialProty;

	public void ShowCommonNotice(string title, string content, UnityAction action)
	{
		PanelTutorial panel = Instantiate(TutorialProty, transform);
		panel.StartWithNotice(title, content, action);
		StartCoroutine(ShowDialogWithStream(panel.gameObject, false));
	}

    [SerializeField]
    DialogRank RankProty;
    public void ShowRank()
    {
        Instantiate(RankProty, transform);
    }

    [SerializeField]
    DialogBet BetProty;
    public void ShowBet()
    {
        Instantiate(BetProty, transform);
    }

    [SerializeField]
    DialogLottery LotteryProty;
    public void ShowLottery()
    {
        Instantiate(LotteryProty, transform);
    }

    [SerializeField]
    DialogConfirm ConfirmProty;
    /// <summary>
    /// Returns the dialog so the caller can keep working with it after setup.
    /// </summary>
    public DialogConfirm ShowConfirm(string title, string content, UnityAction action, string positive = "", string negative = "")
    {
        DialogConfirm confirm = Instantiate(ConfirmProty, transform);
        confirm.ShowPanel(title, content, action, positive, negative);
        return confirm;
    }

    [SerializeField]
    DialogSponsorVideo SponsorVideoProty;
    public void ShowSponsorVideo(string title, string content, UnityAction action, string positive, string nagative, VideoType type)
    {
        DialogSponsorVideo panel = Instantiate(SponsorVideoProty, transform);
        panel.ShowPanel(title, content, action, positive, nagative, type);
    }

    [SerializeField]
    DialogGetItem GetItemProty;
    public void ShowGetItem(Sprite sprite, string name)
    {
        DialogGetItem getItem = Instantiate(GetItemProty, transform);
        getItem.InitWithItem(sprite, name);
    }

    [SerializeField]
    DialogFireConfirm FireEmployeeProty;
    /// <summary>
    /// Uses the same dialog type as ShowFireConfirm but its own prefab.
    /// </summary>
    public void ShowFireEmployee(int stuffID)
    {
        DialogFireConfirm fire = Instantiate(FireEmployeeProty, transform);
        fire.InitWithParam(stuffID);
    }

    [SerializeField]
    DialogTipsTitle TipsTitleProty;
    [SerializeField]
    DialogTipsTitle TipsProty;
    /// <summary>
    /// ShowTipsTitle and ShowTips share DialogTipsTitle and its setup, differing only in the prefab
    /// they instantiate.
    /// </summary>
    public void ShowTipsTitle(string title, string content, UnityAction call, string confirm = "", bool withClose = true)
    {
        DialogTipsTitle tips = Instantiate(TipsTitleProty, transform);
        tips.InitWithInfo(title, content, call, confirm, withClose);
    }
    public void ShowTips(string title, string content, UnityAction call, string confirm = "", bool withClose = true)
    {
        DialogTipsTitle tips = Instantiate(TipsProty, transform);
        tips.InitWithInfo(title, content, call, confirm, withClose);
    }

    [SerializeField]
    DialogRaise RaiseProty;
    public void ShowRaise()
    {
        Instantiate(RaiseProty, transform);
    }

    [SerializeField]
    DialogRaiseNew RaiseNewProty;
    /// <summary>
    /// ShowRaiseNew and ShowRaiseMark2 create the same type from two different prefabs.
    /// </summary>
    public void ShowRaiseNew()
    {
        Instantiate(RaiseNewProty, transform);
    }

    [SerializeField]
    DialogRaiseNew RaiseMark2Proty;
    public void ShowRaiseMark2()
    {
        Instantiate(RaiseMark2Proty, transform);
    }

    [SerializeField]
    FinaleDesu FinaleProty;
    public void ShowFinale()
    {
        Instantiate(FinaleProty, transform);
    }

    [SerializeField]
    DialogFlash FlashProty;
    public void ShowFlash(string content)
    {
        var instance = Instantiate(FlashProty, transform);
        instance.ShowFlash(content);
    }

    /// <summary>
    /// The streamed dialog now on screen. A destroyed object tests false in Unity, so closing the
    /// window frees the queue without resetting this field.
    /// </summary>
    GameObject CurrentWindow;

    /// <summary>
    /// Tags the dialog as streamed and hides it if another window is current, or, with isWait, if a
    /// stopping dialog is open. It then waits frame by frame until no stopping dialog exists and
    /// the current window is gone or not streamed, and shows it as the new current window. Example:
    /// two news panels in one frame; the first runs to the end at once and becomes current, the
    /// second hides and appears on the first frame after the first is destroyed.
    /// </summary>
    IEnumerator ShowDialogWithStream(GameObject obj, bool isWait = false)
    {
        Debug.Log(obj.name + " try to show");
        obj.tag = ConstantData.TAG_STREAMING_DIALOG;
        if (CurrentWindow || (isWait && IsStopDialogExist()))
        {
            obj.SetActive(false);
        }
        while (IsStopDialogExist())
        {
            yield return null;
        }
        while (CurrentWindow && CurrentWindow.tag == ConstantData.TAG_STREAMING_DIALOG)
        {
            yield return null;
        }
        // The dialog may have been destroyed while waiting, for example by RemoveAllDialog, and
        // then nothing is shown.
        if (obj != null)
        {
            Debug.Log(obj.name + " ready to show");
            obj.SetActive(true);
            CurrentWindow = obj;
        }
    }
}
