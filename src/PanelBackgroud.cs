/*
 * On Start, clones the hidden FigureProty image once per staff member in the save, sets its head
 * sprite and indexes it by staff id. RemoveStuff later destroys and forgets the figure for a given
 * id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The office background: a figure for each staff member of the save.
/// </summary>
public class PanelBackgroud : Singleton<PanelBackgroud>
{
    [SerializeField]
    private Transform FigureParent;
    [SerializeField]
    private Image FigureProty;

    private Dictionary<int, Image> FigureDict = new Dictionary<int, Image>();

    void Start()
    {
        foreach (Stuff stuff in Singleton<PlayerData>.Instance.CurrentData.stuffList)
        {
            Image figure = Instantiate(FigureProty, FigureParent);
            figure.gameObject.SetActive(true);
            figure.name = "Figure" + stuff.id;
            figure.sprite = Singleton<StuffManager>.Instance.GetHeadIcon(stuff.iconID);
            FigureDict[stuff.id] = figure;
        }
    }

    public void RemoveStuff(Stuff stuff)
    {
        // An id without a figure is ignored, so removing the same staff member twice does nothing.
        if (FigureDict.ContainsKey(stuff.id))
        {
            Destroy(FigureDict[stuff.id].gameObject);
            FigureDict.Remove(stuff.id);
        }
    }
}
