/*
 * Shows the name of a finished GameDevelop in its text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogFinishMaking : MonoBehaviour
{
    [SerializeField]
    private Text txtName;

    public void InitWithGameInfo(GameDevelop game)
    {
        txtName.text = game.name;
    }
}
