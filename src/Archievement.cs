/// <summary>
/// An achievement, given once the number of released games reaches its target.
/// </summary>
[System.Serializable]
public class Archievement
{
    public int id;
    public string nameCN;
    public string nameEN;
    public int target;
    public int fame;
    public int rewardSC;

    public string Name
    {
        get { return Singleton<ConfigSaveFile>.Instance.IsChinese ? nameCN : nameEN; }
    }
}
