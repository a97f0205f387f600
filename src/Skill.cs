/// <summary>
/// A researchable game theme or genre and its cost.
/// </summary>
[System.Serializable]
public class Skill
{
    public string nameCN;
    public string nameEN;
    public int costMoney;
    public int costSC;

    public string Name
    {
        get { return Singleton<ConfigSaveFile>.Instance.IsChinese ? nameCN : nameEN; }
    }
}
