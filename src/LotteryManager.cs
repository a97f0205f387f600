/// <summary>
/// The lottery's daily draws.
/// </summary>
public class LotteryManager : Singleton<LotteryManager>
{
    /// <summary>
    /// The new day's record: free draws and video draws left, joined with '-'.
    /// </summary>
    public string ResetLeftTime()
    {
        return ConstantData.LOTTERY_FREE_TIME + "-" + ConstantData.LOTTERY_VIDEO_TIME;
    }
}
