using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game history: the save's released games, read from its historyStrs.
/// </summary>
public class HistoryManager : Singleton<HistoryManager>
{
    public Dictionary<int, GameHistory> historyDict = new Dictionary<int, GameHistory>();

    void Start()
    {
        foreach (string str in Singleton<PlayerData>.Instance.CurrentData.historyStrs)
        {
            GameHistory history = JsonUtility.FromJson<GameHistory>(str);
            historyDict[history.id] = history;
        }
    }

    /// <summary>
    /// Adds the game and returns every game as the JSON strings the save keeps.
    /// </summary>
    public List<string> ReleaseGame(GameHistory history)
    {
        historyDict[history.id] = history;
        List<string> strs = new List<string>();
        foreach (GameHistory item in historyDict.Values)
        {
            strs.Add(JsonUtility.ToJson(item));
        }
        return strs;
    }
}
