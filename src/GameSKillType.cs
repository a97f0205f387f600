/// <summary>
/// What can be researched; PlayerFile.skilList holds one entry per value.
/// </summary>
public enum GameSKillType
{
    Theme,
    Genre
}
