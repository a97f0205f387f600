using System.Collections.Generic;

/// <summary>
/// The game themes: ids from 1; id 1 is unlocked from the start.
/// </summary>
public class GameThemeManager : Singleton<GameThemeManager>
{
    public Dictionary<int, Skill> themeDict = new Dictionary<int, Skill>()
    {
        { 1, new Skill() { nameCN = "校园", nameEN = "School" } },
        { 2, new Skill() { nameCN = "武侠", nameEN = "Martial Arts", costMoney = 20000, costSC = 5 } },
        { 3, new Skill() { nameCN = "科幻", nameEN = "Sci-Fi", costMoney = 40000, costSC = 10 } },
    };
}
