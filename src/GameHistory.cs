/// <summary>
/// A released game, kept in the save as JSON.
/// </summary>
[System.Serializable]
public class GameHistory
{
    public int id;
    public int CommentAll;
}
