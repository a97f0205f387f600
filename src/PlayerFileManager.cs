using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 用于记录Player文件索引
/// </summary>
[System.Serializable]
public class FileCell
{
    public string name;
    public int fileID;
    /// <summary>
    /// Holds Tools.GetCurrentTimeStamp as an int.
    /// </summary>
    public int lastPlayTime;
    /// <summary>
    /// 是否已经死亡了
    /// </summary>
    public bool isDead;
}
[System.Serializable]
public class IndexData
{
    /// <summary>
    /// 档位id数量
    /// </summary>
    public int fileIDCount;
    public List<FileCell> data;
}

/// <summary>
/// 游戏存档管理器,负责创建,读取playerFile
/// </summary>
public class PlayerFileManager : Singleton<PlayerFileManager>
{
    [SerializeField]
    GameObject WorkPlaceProty;
    [SerializeField]
    GameObject PlayerProty;
    /// <summary>
    /// Loaded or created in Start; every public method expects it to be set.
    /// </summary>
    IndexData mIndexData;

    private PlayerData CurrentPlayerData;

    private void Start()
    {
        Instantiate(WorkPlaceProty, transform);

        ReadIndex();
        name = "PlayerFileManager";
    }

    /// <summary>
    /// 获取存档栏信息路径
    /// </summary>
    /// <returns></returns>
    private string GetIndexPath()
    {
        return Application.persistentDataPath + "/" + ConstantData.JSON_INDEX_PATH + ".json";
    }

    /// <summary>
    /// 读取存档栏信息
    /// </summary>
    private void ReadIndex()
    {
        string path = GetIndexPath();
        if (Tools.IsFileExist(path))
        {
            string jsonStr = Tools.ReadFile(path, true);
            mIndexData = JsonUtility.FromJson<IndexData>(jsonStr);
        }
        else
        {
            mIndexData = new IndexData()
            {
                fileIDCount = 0,
                data = new List<FileCell>()
            };
            SaveIndex();
        }
    }
    /// <summary>
    /// 修改存档栏信息
    /// </summary>
    private void SaveIndex()
    {
        string path = GetIndexPath();
        var jsonStr = JsonUtility.ToJson(mIndexData, true);
        Tools.SaveFile(path, jsonStr);
    }

    /// <summary>
    /// 创建存档栏
    /// </summary>
    /// <param name="name"></param>
    /// <param name="isMale"></param>
    public void CreateFileWithName(string name, string comName, bool isMale = true)
    {
        // Slot ids come from a counter that only grows, so ids are never reused, even after a slot
        // dies.
        int currentFileID = mIndexData.fileIDCount;
        mIndexData.fileIDCount++;

        var fileCell = new FileCell()
        {
            name = name,
            fileID = currentFileID,
            lastPlayTime = Tools.GetCurrentTimeStamp(),
            isDead = false
        };
        mIndexData.data.Add(fileCell);
        // The index is saved before the player file is created, so the slot is listed even if the
        // player file fails to initialise.
        SaveIndex();
        CreatePlayerData(currentFileID, name, comName, isMale);
    }


    /// <summary>
    /// 更新存档栏信息
    /// </summary>
    /// <param name="playerID">存档栏id</param>
    public void UpdatePlayerFile(int playerID, PlayerFile info)
    {
        foreach(var cell in mIndexData.data)
        {
            if (cell.fileID == playerID)
            {
                cell.lastPlayTime = Tools.GetCurrentTimeStamp();
                cell.isDead = info.isDead;
            }
        }

        SaveIndex();
    }

    /// <summary>
    /// 获取最近游戏记录
    /// </summary>
    public void ReadLatestPlayerFile()
    {
        // Picks the living slot played most recently by lastPlayTime. If every slot is dead it
        // falls back to id 0, so callers should check IsPlayerFileExist first.
        int latestID = 0;
        int latestTime = int.MinValue;
        foreach(var info in mIndexData.data)
        {
            if (!info.isDead && info.lastPlayTime >= latestTime)
            {
                latestID = info.fileID;
                latestTime = info.lastPlayTime;
            }
        }
        CreatePlayerData(latestID);
    }

    /// <summary>
    /// 创建玩家数据文件
    /// </summary>
    /// <param name="playerID"></param>
    /// <param name="name"></param>
    /// <param name="isMale"></param>
    private void CreatePlayerData(int playerID, string name = "none", string comName = "none", bool isMale = true)
    {
        // Only one PlayerData exists at a time. The old one and its child managers are destroyed
        // at once, before the new one wakes and claims the singleton.
        if (CurrentPlayerData != null)
        {
            DestroyImmediate(CurrentPlayerData.gameObject);
        }
        GameObject playerObj = Instantiate(PlayerProty, transform);
        CurrentPlayerData = playerObj.GetComponent<PlayerData>();
        CurrentPlayerData.InitWithID(playerID, name, comName, isMale);
        // Loaded after InitWithID, so CurrentData exists before the main scene's objects run
        // Start.
        SceneManager.LoadScene(ConstantData.SCENE_MAIN);
    }

    /// <summary>
    /// 是否存在存档文件
    /// </summary>
    /// <returns></returns>
    public bool IsPlayerFileExist()
    {
        if (mIndexData.data.Count == 0)
        {
            return false;
        }
        foreach(var info in mIndexData.data)
        {
            if (!info.isDead)
            {
                return true;
            }
        }
        return false;
    }

}
