using System.Collections.Generic;

/// <summary>
/// The game genres: ids from 1; id 1 is unlocked from the start.
/// </summary>
public class GameGenreManager : Singleton<GameGenreManager>
{
    public Dictionary<int, Skill> genreDict = new Dictionary<int, Skill>()
    {
        { 1, new Skill() { nameCN = "休闲", nameEN = "Casual" } },
        { 2, new Skill() { nameCN = "动作", nameEN = "Action", costMoney = 20000, costSC = 5 } },
        { 3, new Skill() { nameCN = "角色扮演", nameEN = "RPG", costMoney = 40000, costSC = 10 } },
    };
}
