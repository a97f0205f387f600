using System.Collections.Generic;

/// <summary>
/// Loans: the bank's offer for each bankruptcy, and the repayment of each loan
/// LOAN_REWARED_TIME game months after it was taken.
/// </summary>
public class LoanManager : Singleton<LoanManager>
{
    private readonly Loan[] LoanTable = new Loan[]
    {
        new Loan() { money = 50000, interest = 10 },
        new Loan() { money = 100000, interest = 20 },
    };

    private void Start()
    {
        name = "LoanManager";
        Singleton<GameTimeLoop>.Instance.onSecondUpdate.AddListener(UpdateSecond);
    }

    /// <summary>
    /// Null once the table is used up.
    /// </summary>
    public Loan GetLoanInfoWithTime()
    {
        int index = Singleton<PlayerData>.Instance.BankruptCount - 1;
        return index >= 0 && index < LoanTable.Length ? LoanTable[index] : null;
    }

    public void StartLoan(Loan info)
    {
        List<PlayerData.LoanInfo> loans = Singleton<PlayerData>.Instance.CurLoanInfo;
        loans.Add(new PlayerData.LoanInfo()
        {
            reward = info.Reward,
            leftTime = ConstantData.LOAN_REWARED_TIME
        });
        Singleton<PlayerData>.Instance.CurLoanInfo = loans;
    }

    private void UpdateSecond(GameTimeLoop.FormatTime time)
    {
        List<PlayerData.LoanInfo> loans = Singleton<PlayerData>.Instance.CurLoanInfo;
        // Counted once at the start of each game month.
        if (loans.Count == 0 || time.mTime % (ConstantData.REAL_TIME_WEEK * 4) != 0)
        {
            return;
        }
        List<PlayerData.LoanInfo> left = new List<PlayerData.LoanInfo>();
        foreach (PlayerData.LoanInfo loan in loans)
        {
            loan.leftTime--;
            if (loan.leftTime > 0)
            {
                left.Add(loan);
            }
            else
            {
                Singleton<PlayerData>.Instance.MinusPlayerMoney(loan.reward);
            }
        }
        Singleton<PlayerData>.Instance.CurLoanInfo = left;
    }
}
