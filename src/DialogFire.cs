/*
 * Places a fire button at the given position for one staff member; a click plays the click sound,
 * asks DialogManager for that member's fire confirmation, then destroys the button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fire button shown beside a staff member; it asks for confirmation.
/// </summary>
public class DialogFire : MonoBehaviour
{
    [SerializeField]
    private Button btnFire;
    [SerializeField]
    private SpecialText txtFire;

    private int StuffID;

    public void InitWithParam(Vector3 position, int stuffID)
    {
        transform.position = position;
        StuffID = stuffID;
        txtFire.text = Singleton<ConfigSaveFile>.Instance.IsChinese ? "解雇" : "Fire";
        btnFire.onClick.AddListener(OnClickFire);
    }

    private void OnClickFire()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        Singleton<DialogManager>.Instance.ShowFireConfirm(StuffID);
        // Removing the button after the request means one button opens at most one confirmation.
        Destroy(gameObject);
    }
}
