/// <summary>
/// An office, its staff limit and its price.
/// </summary>
[System.Serializable]
public class WorkPlace
{
    public int id;
    public int maxStuff;
    /// <summary>
    /// 0 when the office is bought with money and SC only.
    /// </summary>
    public int purchaseID;
    public int unlockMoney;
    public int unlockSC;
}
