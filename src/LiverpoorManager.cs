/// <summary>
/// Keeps PlayerData.LiverRelate, which starts each day empty.
/// </summary>
public class LiverpoorManager : Singleton<LiverpoorManager>
{
    public string ResetLeftTime()
    {
        return string.Empty;
    }
}
