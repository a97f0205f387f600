using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A hint (with a ready mark when something is ready), or an unlock tip whose confirm runs
/// its action and closes.
/// </summary>
public class DialogHint : MonoBehaviour
{
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtContent;
    [SerializeField]
    private GameObject imgReady;
    [SerializeField]
    private Button btnConfirm;
    [SerializeField]
    private SpecialText txtConfirm;

    public void ShowHint(string content, bool isReady)
    {
        txtContent.text = content;
        imgReady.SetActive(isReady);
        txtTitle.gameObject.SetActive(false);
        btnConfirm.gameObject.SetActive(false);
    }

    public void ShowUnlockTips(string content, string confirm, UnityAction action, string title)
    {
        txtTitle.text = title;
        txtContent.text = content;
        txtConfirm.text = confirm;
        imgReady.SetActive(false);
        btnConfirm.onClick.AddListener(delegate ()
        {
            Singleton<AudioManager>.Instance.PlayClickAudio();
            action();
            Destroy(gameObject);
        });
    }
}
