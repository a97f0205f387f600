/*
 * Shows one bet slot in the betting dialog. A locked slot offers an ad-gated unlock, while an
 * unlocked one shows either the bet placed there or that a bet is possible. DialogBet drives it
 * through Unlock, Locked and SetPos, and the locked state decides which description UpdateContent
 * writes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LockedPos : MonoBehaviour
{
    [SerializeField]
    private Text desc;
    [SerializeField]
    private Text txtPos;
    [SerializeField]
    private GameObject iconLock;
    [SerializeField]
    private Sprite Betted;
    [SerializeField]
    private Sprite NotBet;
    private Image Image;
    private bool isLocked = true;

    private void Awake()
    {
        Image = GetComponent<Image>();
        GetComponent<Button>().onClick.AddListener(OnClickUnlock);
    }

    /// <summary>
    /// Polled every frame: a locked slot's button is clickable only while a Bet video ad is ready,
    /// and an unlocked one always is.
    /// </summary>
    private void Update()
    {
        Button btn = GetComponent<Button>();
        if (isLocked)
        {
            btn.interactable = Singleton<AdsManager>.Instance.isAdsReady(VideoType.Bet);
        }
        else
        {
            btn.interactable = true;
        }
    }

    private void OnClickUnlock()
    {
        // Clicks on an unlocked slot do nothing.
        if (isLocked)
        {
            Singleton<AudioManager>.Instance.PlayClickAudio();
            Singleton<BettingManager>.Instance.TryUnlockPosition();
        }
    }

    public void Unlock()
    {
        ChangeLockType(false);
    }

    public void Locked()
    {
        ChangeLockType(true);
    }

    private void ChangeLockType(bool locked)
    {
        isLocked = locked;
        iconLock.SetActive(locked);
        // Resets the description as if no bet were shown, so SetPos must follow to restore a bet's
        // text.
        UpdateContent(false);
    }

    public void SetPos(int id)
    {
        // Id 0 marks an empty slot, which is shown as "?" in a smaller font.
        var valid = id != 0;
        txtPos.text = valid? Singleton<BettingManager>.Instance.GetBetName(id) : "?";
        txtPos.fontSize = valid ? 48 : 36;
        Image.sprite = valid ? Betted : NotBet;
        UpdateContent(valid);
    }

    private void UpdateContent(bool betted = false)
    {
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        if (isLocked)
        {
            desc.text = isChinese ? "解锁" : "Unlock";
        }
        else if (betted)
        {
            desc.text = isChinese ? "已押位置" : "Place of bet";
            desc.fontSize = isChinese ? 32 : 28;
        }
        else
        {
            desc.text = isChinese ? "可押注" : "Betable";
        }
    }
}
