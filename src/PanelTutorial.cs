/*
 * StartWithNotice sets the title, the content, a localized confirm label and the action, then
 * wires the button. A click plays the click sound, runs the action if one was given and destroys
 * the notice.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A notice with a title; confirm runs its action and closes.
/// </summary>
public class PanelTutorial : MonoBehaviour
{
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtContent;
    [SerializeField]
    private Button btnConfirm;
    [SerializeField]
    private SpecialText txtConfirm;

    private UnityAction mAction;

    public void StartWithNotice(string title, string content, UnityAction action)
    {
        txtTitle.text = title;
        txtContent.text = content;
        txtConfirm.text = Singleton<ConfigSaveFile>.Instance.IsChinese ? "知道了" : "Got it";
        mAction = action;
        btnConfirm.onClick.AddListener(OnClickConfirm);
    }

    private void OnClickConfirm()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        // A null action is allowed, and the notice then only closes.
        if (mAction != null)
        {
            mAction();
        }
        Destroy(gameObject);
    }
}
