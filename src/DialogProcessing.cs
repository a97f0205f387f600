/*
 * Shows the progress screen for developing a game, researching a skill or training, once
 * DialogManager creates it and calls InitWithType with the job type, start time and total time.
 * Each frame while the game time loop runs, progress is read from GameDevelopManager for
 * development or accumulated from frame time otherwise, and UpdateProgress redraws the bar.
 * Reaching 100 percent, or development ending, calls Finish, which flashes a result for research
 * or training, may start a tutorial step and destroys the screen; OnDestroy restores the common
 * music. During development the panel offers a video boost usable once per screen and a marketing
 * button.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class DialogProcessing : Singleton<DialogProcessing>
{
    [SerializeField]
    Text txtContent;
    [SerializeField]
    Text txtProgress;

    [SerializeField]
    RectTransform RectProgress;
    [SerializeField]
    Image ImgProgress;

    #region 研发内容
    [SerializeField]
    Text txtName;
    [SerializeField]
    Text txtDesc;
    #endregion

    #region 加速
    [SerializeField]
    Button btnBoost;
    [SerializeField]
    SpecialText txtBoost;
    [SerializeField]
    RectTransform ImgBack;
    #endregion

    [SerializeField]
    RectTransform PanelNormal;
    [SerializeField]
    GameObject PanelMake;

    [SerializeField]
    GameObject IconBoost;
    [SerializeField]
    Text txtInUse;

    [SerializeField]
    Button btnPromotion;
    [SerializeField]
    SpecialText txtPromotion;
    [SerializeField]
    Text descPromotion;

    ProcessingType mType;
    bool isStart;

    float mCurrentTime;
    float mTotalTime;

    bool videoBoosted;

    /// <summary>
    /// DialogManager looks up this object name to spare or remove the progress screen.
    /// </summary>
    void Start () {
        gameObject.name = "DialogProcessing";
        btnBoost.onClick.AddListener(OnClickBoost);
        btnPromotion.onClick.AddListener(OnClickPromotion);
    }

    /// <summary>
    /// startTime lets a job resume partway. UpdateProgress runs before the type branches, so a
    /// start already at or past totalTime schedules destruction at once; Destroy is deferred, so
    /// the branches below still set up the panel and music.
    /// </summary>
    public void InitWithType(ProcessingType type, float startTime, float totalTime)
    {
        mType = type;

        mCurrentTime = startTime;
        mTotalTime = totalTime;
        txtContent.text = GetTitle();
        UpdateProgress();
        isStart = true;
        if (type == ProcessingType.Making)
        {
            Singleton<BGMManager>.Instance.PlayBGM(BGMType.Research);
            PanelMake.SetActive(true);
            InitMaking();
        } else if (type == ProcessingType.Researching || type == ProcessingType.Trainning)
        {
            Singleton<BGMManager>.Instance.PlayBGM(BGMType.Tranning);
            PanelMake.SetActive(false);
            if (type == ProcessingType.Researching)
            {
                InitResearch();
            }
            else if (type == ProcessingType.Trainning)
            {
                InitTrainning();
            }
        }
    }

    /// <summary>
    /// Returns an empty title for any type outside the three handled.
    /// </summary>
    string GetTitle()
    {
        string content = string.Empty;
        bool isChn = Singleton<ConfigSaveFile>.Instance.IsChinese;
        switch (mType)
        {
            case ProcessingType.Making:
                content = isChn ? "游戏研发中" : "Developing";
                break;
            case ProcessingType.Researching:
                content = isChn ? "技术研究中" : "Researching";
                break;
            case ProcessingType.Trainning:
                content = isChn ? "员工培训中" : "Trainning";
                break;
        }
        return content;
    }

    void Update () {
        if (Singleton<GameTimeLoop>.Instance.IsLoopStart)
        {
            // Development mirrors GameDevelopManager's time; a time of 0 while no game is being
            // developed means the work has ended, and the screen closes with no result flash.
            if (mType == ProcessingType.Making)
            {
                mCurrentTime = Singleton<GameDevelopManager>.Instance.currentDevelopTime;
                if (mCurrentTime == 0 && !Singleton<GameDevelopManager>.Instance.isDeveloping)
                {
                    Finish();
                }
                else
                {
                    UpdateProgress();
                }
            }
            else
            {
                // Research and training count time themselves, only after InitWithType, and stop
                // adding once totalTime is reached.
                if (isStart)
                {
                    if (mCurrentTime < mTotalTime)
                    {
                        mCurrentTime += Time.deltaTime;
                        UpdateProgress();
                    }
                }
            }
        }
        // This sits outside the time-loop check, so the boost button follows ad availability even
        // while the game is paused.
        if (mType == ProcessingType.Making && btnBoost.gameObject.activeSelf)
        {
            btnBoost.interactable = Singleton<AdsManager>.Instance.isAdsReady(VideoType.Boost);
        }

    }

    /// <summary>
    /// Example: 2.5 of 10 gives 0.25, a quarter fill and "25%"; 12 of 10 clamps to 1, shows "100%"
    /// and finishes. With a zero total the division gives infinity or NaN, both fail the &lt; 1
    /// test, so the screen finishes at once.
    /// </summary>
    void UpdateProgress()
    {
        float percent = mCurrentTime / mTotalTime;
        percent = percent < 1 ? percent : 1;
        ImgProgress.fillAmount = percent;

        int progress = (int)(percent * 100);
        txtProgress.text = progress + "%";
        if (percent == 1)
        {
            Finish();
        }
    }

    /// <summary>
    /// Shows the developing game's name and its theme and genre names looked up by id. An active
    /// boost card moves the progress bar 48 units right, next to the in-use icon.
    /// </summary>
    void InitMaking()
    {
        bool isChn = Singleton<ConfigSaveFile>.Instance.IsChinese;
        GameDevelop info = Singleton<PlayerData>.Instance.CurrentDevGame;
        txtName.text = info.name;
        txtDesc.gameObject.SetActive(true);
        txtDesc.text = string.Format("{0}/{1}", GameThemeManager.Instance.themeDict[info.themeID].Name, GameGenreManager.Instance.genreDict[info.genreID].Name);


        Vector3 procPos = new Vector3();
        if (Singleton<PlayerData>.Instance.CurrentData.boostCardLeftTime > 0)
        {
            procPos = new Vector3(48, 0);
            IconBoost.SetActive(true);
            txtInUse.text = isChn ? "使用中" : "In use";
        }
        else
        {
            procPos = new Vector3(0, 0);
            IconBoost.SetActive(false);
        }

        RectProgress.localPosition = procPos;
        txtPromotion.text = isChn ? "推广游戏" : "Marketing";
        descPromotion.text = isChn ? "合理的市场营销会增加游戏的销量和收益。" : "Reasonable marketing methods will increase the sales and revenue of the game.";
        // English text may auto-shrink and uses tighter line spacing; Chinese keeps a fixed size.
        descPromotion.resizeTextForBestFit = !isChn;
        descPromotion.lineSpacing = isChn ? 1f : 0.8f;
        txtBoost.text = isChn ? "加速" : "Boost";
        txtBoost.fontSize = isChn ? 36 : 28;

        UpdateMakePanel();
    }

    /// <summary>
    /// Can be called again to redo the layout. Marketing shows only while a promotion is active and
    /// the game's MarketFactor is still 0; boost shows only when the total development time reaches
    /// DEV_GAME_BOOST_MIN and no video boost was used on this screen.
    /// </summary>
    public void UpdateMakePanel()
    {
        GameDevelop info = Singleton<PlayerData>.Instance.CurrentDevGame;

        bool isOpenPromotion = false;
        bool isOpenBoost = false;

        if (Singleton<Timeline>.Instance.isPromotionActive && info.MarketFactor == 0)
        {
            btnPromotion.gameObject.SetActive(true);
            isOpenPromotion = true;
        }
        else
        {
            btnPromotion.gameObject.SetActive(false);
            isOpenPromotion = false;
        }
        if (info.totalCostTime >= ConstantData.DEV_GAME_BOOST_MIN && !videoBoosted)
        {
            isOpenBoost = true;
            btnBoost.gameObject.SetActive(true);
        }
        else
        {
            isOpenBoost = false;
            btnBoost.gameObject.SetActive(false);
        }
        // Either button widens the background to 944 and raises the main panel to -145; with
        // neither, 767 and -212.
        if (isOpenBoost || isOpenPromotion)
        {
            ImgBack.sizeDelta = new Vector2(944, 364);
            PanelNormal.localPosition = new Vector3(0, -145);
        } else
        {
            ImgBack.sizeDelta = new Vector2(767, 364);
            PanelNormal.localPosition = new Vector3(0, -212);
        }
            
        // A lone button is centered at x 0; with both, their prefab positions are kept.
        if (isOpenBoost && !isOpenPromotion)
        {
            btnBoost.GetComponent<RectTransform>().localPosition = new Vector3(0, -103);
        }
        else if (!isOpenBoost && isOpenPromotion)
        {
            btnPromotion.GetComponent<RectTransform>().localPosition = new Vector3(0, -91);
        }
    }

    /// <summary>
    /// Research and training show only the skill or lesson name, with the description cleared.
    /// </summary>
    void InitResearch()
    {
        PlayerData.ResearchInfo curInfo = Singleton<PlayerData>.Instance.CurResearchInfo;
        Skill info = GameSkillManager.Instance.GetVerySkillInfo(curInfo.type, curInfo.id);
        txtName.text = info.Name;
        txtDesc.text = string.Empty;
    }

    void InitTrainning()
    {
        PlayerData.TrainningInfo curInfo = Singleton<PlayerData>.Instance.CurTrainningInfo;
        TrainLesson info = Singleton<TrainningManager>.Instance.GetTrainInfo(curInfo.trainID);
        txtName.text = info.Name;
        txtDesc.text = string.Empty;
    }

    /// <summary>
    /// Development closes without a flash; research and training show their result and, if tutorial
    /// steps remain, start the after-research step.
    /// </summary>
    void Finish()
    {
		if (mType != ProcessingType.Making)
		{
            ShowResult();
		    if (Singleton<TutorialManager>.Instance.isTutorialLeft)
		    {
		        Singleton<TutorialManager>.Instance.StartTutorial(TutorialManager.ConditionType.AfterResearch);
		    }
		}
        Destroy(gameObject);
    }

    /// <summary>
    /// The boost is applied in the ad's callback, then videoBoosted makes the redrawn panel hide
    /// the button.
    /// </summary>
    void OnClickBoost()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();

        Singleton<AdsManager>.Instance.ShowVideoAds(VideoType.Boost, ()=> {
            Singleton<GameDevelopManager>.Instance.BoostWithVideo();
            videoBoosted = true;
            UpdateMakePanel();
        });
    }

    void OnClickPromotion()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        Singleton<DialogManager>.Instance.ShowMarket();
    }

    /// <summary>
    /// Uses the name shown on this screen, colored black, followed by the completion text.
    /// </summary>
    void ShowResult()
    {
        bool isChn = Singleton<ConfigSaveFile>.Instance.IsChinese;
        string info = Tools.Colored(ColorType.Black, txtName.text) + (isChn ? "研发已完成" : " R&D Completed");
        Singleton<DialogManager>.Instance.ShowFlash(info);
    }

    void OnDestroy()
    {
        Singleton<BGMManager>.Instance.PlayBGM(BGMType.Common);
    }
}
