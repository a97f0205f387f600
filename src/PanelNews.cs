/*
 * Puts the given string into the content text, unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelNews : MonoBehaviour
{
    [SerializeField]
    private Text txtContent;

    public void InitWithInfo(string content)
    {
        txtContent.text = content;
    }
}
