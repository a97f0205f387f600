/// <summary>
/// A training lesson: what it raises, and the level it gives in its TrainType.
/// </summary>
[System.Serializable]
public class TrainLesson
{
    public string nameCN;
    public string nameEN;
    public TrainType mType;
    public int level;
    public int codeAbUp;
    public int designAbUp;
    public int artAbUp;

    public string Name
    {
        get { return Singleton<ConfigSaveFile>.Instance.IsChinese ? nameCN : nameEN; }
    }
}
