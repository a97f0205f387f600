/// <summary>
/// A platform games are released on.
/// </summary>
[System.Serializable]
public class GamePlatform
{
    public string Name;
}
