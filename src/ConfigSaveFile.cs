/*
 * Holds three boolean settings in a lazily loaded ConfigData, reading the JSON file under
 * persistentDataPath on first access and writing the whole object back on every change. Every
 * property goes through Config, so the file is read at most once per instance; each setter writes
 * its field, saves all three values, then raises its event with the new value.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The settings save: language, sound and music, kept in Config.json. Each setter stores, saves, then
/// announces the new value.
/// </summary>
public class ConfigSaveFile : Singleton<ConfigSaveFile>
{
    [System.Serializable]
    public class OnSettingChanged : UnityEvent<bool> { }

    public OnSettingChanged onLanguageChanged;
    public OnSettingChanged onAudioChanged;
    public OnSettingChanged onMusicChanged;

    [System.Serializable]
    private class ConfigData
    {
        public bool isChinese = true;
        public bool isAudioOn = true;
        public bool isMusicOn = true;
    }

    private ConfigData mConfig;

    /// <summary>
    /// Read on first use; a first run starts with everything on and Chinese.
    /// </summary>
    private ConfigData Config
    {
        get
        {
            if (mConfig == null)
            {
                string path = GetConfigPath();
                // A missing file gives the defaults, and nothing is written until the first setter
                // runs.
                mConfig = Tools.IsFileExist(path) ? JsonUtility.FromJson<ConfigData>(Tools.ReadFile(path, true)) : new ConfigData();
            }
            return mConfig;
        }
    }

    private string GetConfigPath()
    {
        return Application.persistentDataPath + "/" + ConstantData.JSON_CONFIG_PATH + ".json";
    }

    private void SaveAndAnnounce(OnSettingChanged onChanged, bool value)
    {
        Tools.SaveFile(GetConfigPath(), JsonUtility.ToJson(Config, true));
        // Listeners run after the save, so they read the stored value; the event is raised even
        // when the value did not change.
        onChanged.Invoke(value);
    }

    public bool IsChinese
    {
        get { return Config.isChinese; }
        set
        {
            Config.isChinese = value;
            SaveAndAnnounce(onLanguageChanged, value);
        }
    }

    public bool IsAudioOn
    {
        get { return Config.isAudioOn; }
        set
        {
            Config.isAudioOn = value;
            SaveAndAnnounce(onAudioChanged, value);
        }
    }

    public bool IsMusicOn
    {
        get { return Config.isMusicOn; }
        set
        {
            Config.isMusicOn = value;
            SaveAndAnnounce(onMusicChanged, value);
        }
    }
}
