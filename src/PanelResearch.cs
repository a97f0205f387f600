/*
 * StartWith fills the research panel for themes or genres. For each id in that table that is not
 * yet in PlayerData's unlocked list, it clones the hidden SkillProty button, shows the name and
 * cost, and binds a click to ResearchManager.StartResearching with that type and id. Buttons are
 * built once, so their enabled state reflects the conditions at that moment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The research panel: the themes or genres not yet unlocked, each with its cost; a click starts its research.
/// </summary>
public class PanelResearch : MonoBehaviour
{
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Button SkillProty;

    public void StartWith(GameSKillType type)
    {
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        bool isTheme = type == GameSKillType.Theme;
        txtTitle.text = isTheme ? (isChinese ? "研究主题" : "Research Themes") : (isChinese ? "研究类型" : "Research Genres");
        Dictionary<int, Skill> dict = isTheme ? GameThemeManager.Instance.themeDict : GameGenreManager.Instance.genreDict;
        List<int> unlocked = isTheme ? Singleton<PlayerData>.Instance.UnlockTheme : Singleton<PlayerData>.Instance.UnlockGenre;
        foreach (var pair in dict)
        {
            if (unlocked.Contains(pair.Key))
            {
                continue;
            }
            int id = pair.Key;
            // For example, costMoney 20000 and costSC 5 give the formatted money followed by " + 5
            // SC" in English.
            string cost = Tools.FormatMoney(pair.Value.costMoney) + " + " + pair.Value.costSC + (isChinese ? "科技点" : " SC");
            Button item = Instantiate(SkillProty, SkillProty.transform.parent);
            item.gameObject.SetActive(true);
            item.name = "Skill" + id;
            // The button is enabled only when no research is running, the money check passes and
            // the save holds at least costSC points.
            item.interactable = !Singleton<ResearchManager>.Instance.isResearching && Tools.CheckIsMoneyEnought(pair.Value.costMoney)
                && Singleton<PlayerData>.Instance.CurrentData.currentSC >= pair.Value.costSC;
            item.transform.Find("txtName").GetComponent<Text>().text = pair.Value.Name;
            item.transform.Find("txtCost").GetComponent<Text>().text = cost;
            item.onClick.AddListener(delegate ()
            {
                Singleton<AudioManager>.Instance.PlayClickAudio();
                Singleton<ResearchManager>.Instance.StartResearching(type, id);
            });
        }
    }
}
