/*
 * Labels the ready panel with the name of the given GameDevelop.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameReady : MonoBehaviour
{
    [SerializeField]
    private Text txtName;

    public void InitWithGameInfo(GameDevelop game)
    {
        txtName.text = game.name;
    }
}
