/// <summary>
/// The game in development.
/// </summary>
[System.Serializable]
public class GameDevelop
{
    public string name;
    public int themeID;
    public int genreID;
    /// <summary>
    /// 0 until the game is marketed.
    /// </summary>
    public float MarketFactor;
    public int totalCostTime;
}
