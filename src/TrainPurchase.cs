/// <summary>
/// The purchased training: it fills every ability to the maximum.
/// </summary>
public class TrainPurchase
{
    public static readonly int BuffCode = Stuff.MAX_ABILITY;
    public static readonly int BuffDesgin = Stuff.MAX_ABILITY;
    public static readonly int BuffArt = Stuff.MAX_ABILITY;
}
