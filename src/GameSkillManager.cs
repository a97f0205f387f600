/*
 * Keeps a reference to the skill list, looks up a theme's or genre's Skill by type and id, and
 * records finished research in PlayerData. For a finished theme or genre, the unlocked list is
 * read from PlayerData, extended and assigned back through its setter.
 */
using System.Collections.Generic;

/// <summary>
/// Manages the save's skill list and the themes and genres research unlocks.
/// </summary>
public class GameSkillManager : Singleton<GameSkillManager>
{
    private List<int> mSkillList = new List<int>();

    /// <summary>
    /// One entry per GameSKillType, each starting at id 1.
    /// </summary>
    public List<int> CreateDefaultSkillList()
    {
        List<int> list = new List<int>();
        // Only the count of enum values matters: with Theme and Genre the result is [1, 1].
        foreach (GameSKillType type in System.Enum.GetValues(typeof(GameSKillType)))
        {
            list.Add(1);
        }
        return list;
    }

    public List<int> UnlockTheme
    {
        get { return new List<int>() { 1 }; }
    }

    public List<int> UnlockGenre
    {
        get { return new List<int>() { 1 }; }
    }

    public void UpdateSkillList(List<int> list)
    {
        mSkillList = list;
    }

    public void UpdateSkillList()
    {
        UpdateSkillList(Singleton<PlayerData>.Instance.CurrentData.skilList);
    }

    public Skill GetVerySkillInfo(GameSKillType type, int id)
    {
        if (type == GameSKillType.Theme)
        {
            // An id not in the dictionary throws KeyNotFoundException, and every type except Theme
            // reads the genre table.
            return GameThemeManager.Instance.themeDict[id];
        }
        return GameGenreManager.Instance.genreDict[id];
    }

    public void FinishThemeOGenre(PlayerData.ResearchInfo info)
    {
        PlayerData data = Singleton<PlayerData>.Instance;
        if (info.type == GameSKillType.Theme)
        {
            List<int> themes = data.UnlockTheme;
            themes.Add(info.id);
            data.UnlockTheme = themes;
        }
        else
        {
            List<int> genres = data.UnlockGenre;
            genres.Add(info.id);
            data.UnlockGenre = genres;
        }
    }
}
