/*
 * Shows a localized confirmation for firing one staff member. InitWithParam must run first: it
 * stores the id and wires the confirm button, whose click plays the click sound, has PlayerData
 * fire that id and destroys the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fire confirmation: its confirm fires the staff member.
/// </summary>
public class DialogFireConfirm : MonoBehaviour
{
    [SerializeField]
    private Text txtContent;
    [SerializeField]
    private Button btnConfirm;
    [SerializeField]
    private SpecialText txtConfirm;

    /// <summary>
    /// Set by InitWithParam and read on confirm; it stays 0 until InitWithParam runs.
    /// </summary>
    private int StuffID;

    public void InitWithParam(int stuffID)
    {
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        StuffID = stuffID;
        txtContent.text = isChinese ? "确定要解雇这名员工吗?" : "Are you sure you want to fire this employee?";
        txtConfirm.text = isChinese ? "解雇" : "Fire";
        btnConfirm.onClick.AddListener(OnClickConfirm);
    }

    private void OnClickConfirm()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        Singleton<PlayerData>.Instance.FireStuff(StuffID);
        Destroy(gameObject);
    }
}
