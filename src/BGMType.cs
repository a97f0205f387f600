/// <summary>
/// Background music tracks.
/// </summary>
public enum BGMType
{
    Common,
    Research,
    Tranning
}
