/// <summary>
/// Why a video ad is shown.
/// </summary>
public enum VideoType
{
    None,
    Bankrupt,
    Boost,
    Bet
}
