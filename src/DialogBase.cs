/*
 * Base behaviour for a closable dialog. The close button, and a Button on the dialog's own object
 * when IsBackClose is set, both end in OnClickClose, which plays the click sound, raises
 * onDialogClose with true and destroys the dialog. DialogManager is asked to recheck its stop
 * state once on Start and again on destroy.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DialogBase : MonoBehaviour
{
    public OnDialogClose onDialogClose;
    [System.Serializable]
    public class OnDialogClose : UnityEvent<bool> { }

    public OnEventStartAniFinish onStartAniFinish;
    [System.Serializable]
    public class OnEventStartAniFinish : UnityEvent<bool> { }

    [SerializeField]
    private Button btnClose;
    private bool isMePauseGame;
    [SerializeField]
    private bool IsBackClose;
    [SerializeField]
    public bool IsStopGame = true;

    void Start()
    {
        btnClose.onClick.AddListener(OnClickClose);
        Button btnBack = GetComponent<Button>();
        if (btnBack)
        {
            btnBack.onClick.AddListener(OnClickBack);
        }
        Singleton<DialogManager>.Instance.CheckStop();
    }

    private void OnGameLoopStop(bool bLoop)
    {
    }

    public void OnStartAniFinish()
    {
        onStartAniFinish.Invoke(true);
    }

    private void OnClickBack()
    {
        if(IsBackClose)
        {
            OnClickClose();
        }
    }

    private void OnClickClose()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        onDialogClose.Invoke(true);
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        // Cleared before DialogManager rechecks, so the flag reads false from here on.
        IsStopGame = false;
        Singleton<DialogManager>.Instance.CheckStop();
    }
}
