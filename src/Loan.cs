/// <summary>
/// A loan: the bank's offer after a bankruptcy.
/// </summary>
[System.Serializable]
public class Loan
{
    public int money;
    /// <summary>
    /// In percent.
    /// </summary>
    public int interest;

    /// <summary>
    /// What is paid back: the money plus its interest.
    /// </summary>
    public int Reward
    {
        get { return money + money * interest / 100; }
    }
}
