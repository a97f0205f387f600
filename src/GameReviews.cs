/*
 * Labels this view with the name of the given GameDevelop.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameReviews : MonoBehaviour
{
    [SerializeField]
    private Text txtName;

    public void InitWithGameRelease(GameDevelop game)
    {
        txtName.text = game.name;
    }
}
