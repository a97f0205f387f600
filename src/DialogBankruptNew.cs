/*
 * Builds the redesigned bankruptcy dialog with a loan option, an optional investment purchase and
 * plain bankruptcy. Each option is a panel plus a button, and both run the same handler. InitUI
 * reads the language once, fills either the Chinese or the English text objects and hides or
 * shifts panels when an offer is absent. The loan is granted only after a rewarded video, and
 * Update keeps the loan button disabled until that video is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogBankruptNew : Singleton<DialogBankruptNew>
{
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private GameObject PanelLoan;
    [SerializeField]
    private Text txtLoan;
    [SerializeField]
    private Text txtDescLoan;
    [SerializeField]
    private Text txtLoanEn;
    [SerializeField]
    private Text txtDescLoanEn;

    [SerializeField]
    private Button btnLoan;
    [SerializeField]
    private SpecialText txtLoanBtn;

    [SerializeField]
    private GameObject PanelPurchase;
    [SerializeField]
    private Text txtPurchase;
    [SerializeField]
    private Text txtPurchaseEn;

    [SerializeField]
    private Button btnPurchase;
    [SerializeField]
    private SpecialText txtPurchaseBtn;

    [SerializeField]
    private GameObject PanelBankrupt;
    [SerializeField]
    private Text txtBankrupt;
    [SerializeField]
    private Image ImgBankrupt;
    [SerializeField]
    private Sprite Male;
    [SerializeField]
    private Sprite Female;

    [SerializeField]
    private Button btnBankrupt;
    [SerializeField]
    private SpecialText txtBankruptBtn;

    [SerializeField]
    private VerticalLayoutGroup Layout;

    private PurchaseItem InvestInfo;
    private Loan LoanInfo;

    // Start is called before the first frame update
    void Start()
    {
        InitUI();
    }

    private void InitUI()
    {
        btnLoan.onClick.AddListener(OnClickLoan);
        btnPurchase.onClick.AddListener(OnClickPurchase);
        btnBankrupt.onClick.AddListener(OnClickBankrupt);
        // The whole panels are also clickable, so a tap anywhere on an option acts like its
        // button.
        PanelLoan.GetComponent<Button>().onClick.AddListener(OnClickLoan);
        PanelPurchase.GetComponent<Button>().onClick.AddListener(OnClickPurchase);
        PanelBankrupt.GetComponent<Button>().onClick.AddListener(OnClickBankrupt);

        // Closing the dialog counts as choosing bankruptcy.
        GetComponent<DialogBase>().onDialogClose.AddListener(Bankrupt);
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;

        txtTitle.text = isChinese ? "你已经破产了!" : "You are bankrupt!";

        LoanInfo = Singleton<LoanManager>.Instance.GetLoanInfoWithTime();
        // No loan offer: the loan panel is hidden and the other panels move up by fixed offsets,
        // 150 units for the purchase panel and 80 for the bankrupt panel.
        if (LoanInfo == null) {
            PanelLoan.SetActive(false);
            PanelPurchase.GetComponent<RectTransform>().position += new Vector3(0, 150);
            PanelBankrupt.GetComponent<RectTransform>().position += new Vector3(0, 80);
        }
        else
        {
            string loanTxt = isChinese ? "接受银行的{0}贷款" : "Accept the bank's {0} loan";
            // Both languages take the same arguments in the same slots: {0} is the term in months,
            // {1} the repayment and {2} the interest percent. The English text only places {1}
            // before {0}.
            string loanDesc = isChinese ? "{0}个月后需要还{1}\n(本金+{2}%利息)" : "Need to return {1} after {0} months (principal + {2}% interest)";
            string loanBtnTxt = isChinese ? "接受<color=#ff9454>{0}</color>贷款" : "Accept the \n<color=#ff9454>{0}</color> loan";
            var loanMoney = Tools.FormatMoney(LoanInfo.money, 0, true);
            var loanTxtContent = string.Format(loanTxt, loanMoney);
            var loanDescContent = string.Format(loanDesc, ConstantData.LOAN_REWARED_TIME, Tools.FormatMoney(LoanInfo.Reward, 0, true), LoanInfo.interest);
            // Each language has its own text objects; only the active pair receives the text.
            txtLoan.gameObject.SetActive(isChinese);
            txtLoanEn.gameObject.SetActive(!isChinese);
            txtDescLoan.gameObject.SetActive(isChinese);
            txtDescLoanEn.gameObject.SetActive(!isChinese);
            if (isChinese)
            {
                txtLoan.text = loanTxtContent;
                txtDescLoan.text = loanDescContent;
            }
            else
            {
                txtLoanEn.text = loanTxtContent;
                txtDescLoanEn.text = loanDescContent;
            }
            txtLoanBtn.text = string.Format(loanBtnTxt, loanMoney);
            // Chinese labels get size 36 and English 28; the bankrupt button below uses the same
            // pair.
            txtLoanBtn.fontSize = isChinese ? 36 : 28;
        }

        // The investment offer is fetched only when purchases are allowed; otherwise InvestInfo
        // stays null and the purchase panel is hidden.
        if(ConstantData.IS_ALLOW_PURCHASE)
        {
            string investFormat = isChinese ? "接受投资公司{0}的投资" : "Accept investment from investment company {0}";
            // The currency sign is fixed by language, yuan for Chinese and dollar for English, and
            // Price is inserted unformatted.
            string investBtnFormat = isChinese ? "花费<color=#ff9454>￥{0}</color>" : "Cost <color=#ff9454>${0}</color>";
            InvestInfo = Singleton<ShopManager>.Instance.GetInvestInfoWithTime();
            var investTxt = string.Format(investFormat, Tools.FormatMoney(InvestInfo.addMoney, 0, true));
            txtPurchase.gameObject.SetActive(isChinese);
            txtPurchaseEn.gameObject.SetActive(!isChinese);
            if (isChinese)
            {
                txtPurchase.text = investTxt;
            }
            else
            {
                txtPurchaseEn.text = investTxt;
            }
            txtPurchaseBtn.text = string.Format(investBtnFormat, InvestInfo.Price);
        }
        else
        {
            PanelPurchase.SetActive(false);
            Layout.spacing = 50;
        }
        txtBankrupt.text = isChinese ? "破产!" : "Bankrupt!";
        txtBankruptBtn.text = isChinese ? "破产并重新开始" : "Bankrupt and start again";
        txtBankruptBtn.fontSize = isChinese ? 36 : 28;
        // The picture follows the gender flag of the current save. Its RectTransform is resized to
        // the sprite's pixel rect, so the image shows at its native size.
        var bankruptImg = Singleton<PlayerData>.Instance.CurrentData.isMale ? Male : Female;
        ImgBankrupt.sprite = bankruptImg;
        ImgBankrupt.GetComponent<RectTransform>().sizeDelta = bankruptImg.rect.size;
    }

    private void OnClickBankrupt()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        Bankrupt(true);
    }

    private void OnClickLoan()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();

        // ReliveWithLoan runs only inside the completion callback given to ShowVideoAds, not on
        // the click itself.
        Singleton<AdsManager>.Instance.ShowVideoAds(VideoType.Bankrupt, delegate ()
        {
            Singleton<PlayerData>.Instance.ReliveWithLoan(LoanInfo);
        });
    }

    private void Update()
    {
        // Polled every frame, so btnLoan becomes interactable as soon as the bankrupt video is
        // ready.
        btnLoan.interactable = Singleton<AdsManager>.Instance.isAdsReady(VideoType.Bankrupt);
    }

    private void OnClickPurchase()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();

        Singleton<ShopManager>.Instance.PurchaseShopItem(InvestInfo);
    }

    private void Bankrupt(bool b)
    {
        Singleton<PlayerData>.Instance.Bankrupt();

        Singleton<DialogManager>.Instance.RemoveAllDialog(true);
        // Music returns to the common track before the title scene loads.
        Singleton<BGMManager>.Instance.PlayBGM(BGMType.Common);
        SceneManager.LoadScene(ConstantData.SCENE_TITLE);
    }
}
