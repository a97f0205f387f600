/*
 * Shows the bankruptcy dialog with three ways out: buy an investment, take a bank loan, or go
 * bankrupt. Start first tells PlayerData the player is bankrupting. It then fills the texts from
 * the investment offer of ShopManager and the loan offer of LoanManager, and keeps both offers in
 * fields for the click handlers. Going bankrupt, by button or by closing the dialog, resets player
 * data, clears the dialogs and returns to the title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogBankrupt : MonoBehaviour
{
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtInvest;
    [SerializeField]
    private SpecialText txtLoan;
    [SerializeField]
    private Text descLoan;
    [SerializeField]
    private Text descLoan2;

    [SerializeField]
    private Button btnLoan;
    [SerializeField]
    private Button btnBankrupt;
    [SerializeField]
    private SpecialText txtBankrupt;
    [SerializeField]
    private Button btnPurchase;
    [SerializeField]
    private SpecialText txtPurchase;
    [SerializeField]
    private SpecialText txtMark;
    [SerializeField]
    private SpecialText txtPurchaseDesc;

    private PurchaseItem InvestInfo;
    private Loan LoanInfo;

    // Start is called before the first frame update
    void Start()
    {
        // Runs before InitUI, so PlayerData is notified before any offer is fetched and shown.
        Singleton<PlayerData>.Instance.Bankrupting();

        InitUI();
    }

    private void InitUI()
    {
        btnBankrupt.onClick.AddListener(OnClickBankrupt);
        btnPurchase.onClick.AddListener(OnClickPurchase);
        btnLoan.onClick.AddListener(OnClickLoan);
        // Closing the dialog by any means takes the same path as the bankrupt button.
        GetComponent<DialogBase>().onDialogClose.AddListener(Bankrupt);
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;

        string investFormat = isChinese ? "接受投资公司{0}的投资" : string.Empty;
        InvestInfo = Singleton<ShopManager>.Instance.GetInvestInfoWithTime();
        txtInvest.text = string.Format(investFormat, Tools.FormatMoney(InvestInfo.addMoney, 0, true));
        txtPurchaseDesc.text = isChinese ? "花费" : string.Empty;
        // The price is shown through FormatMoneyUI, which is given both the amount text and the
        // separate mark text.
        Tools.FormatMoneyUI(txtPurchase, txtMark, InvestInfo.Price);

        LoanInfo = Singleton<LoanManager>.Instance.GetLoanInfoWithTime();
        // With no loan offer, the loan texts stay as authored and setup stops here; the purchase
        // part above is already filled.
        if (LoanInfo == null) return;
        string loanTxt = isChinese ? "接受银行的{0}贷款" : string.Empty;
        string loanDesc = isChinese ? "{0}个月后需要还{1}" : string.Empty;
        string loanDesc2 = isChinese ? "(本金+{0}%利息)" : string.Empty;
        txtLoan.text = string.Format(loanTxt, Tools.FormatMoney(LoanInfo.money, 0, true));
        descLoan.text = string.Format(loanDesc, ConstantData.LOAN_REWARED_TIME, LoanInfo.Reward);
        descLoan2.text = string.Format(loanDesc2, LoanInfo.interest);
    }

    private void OnClickBankrupt()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        Bankrupt(true);
    }

    private void OnClickLoan()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();

        Singleton<PlayerData>.Instance.ReliveWithLoan(LoanInfo);
    }

    private void OnClickPurchase()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();

        Singleton<ShopManager>.Instance.PurchaseShopItem(InvestInfo);
    }

    /// <summary>
    /// Takes a bool so it can be registered directly on onDialogClose; the value is ignored.
    /// </summary>
    private void Bankrupt(bool b)
    {
        Singleton<PlayerData>.Instance.Bankrupt();

        Singleton<DialogManager>.Instance.RemoveAllDialog(true);
        SceneManager.LoadScene(ConstantData.SCENE_TITLE);
    }
}
