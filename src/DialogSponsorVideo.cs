/*
 * Shows a dialog that offers a reward for watching a video ad and fits its background to the given
 * title and content. ShowPanel must be called to set it up. It records the text heights before the
 * new text goes in and stores the video type and reward callback. UpdateContent then compares the
 * heights after layout. Confirm plays the ad and runs the callback only when it finishes; cancel
 * just destroys the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 看广告获取收益的弹窗
/// </summary>
public class DialogSponsorVideo : MonoBehaviour
{
    [SerializeField]
    private RectTransform ImgBack;
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtContent;
    [SerializeField]
    private SpecialText txtSpConfirm;
    [SerializeField]
    private SpecialText txtCancel;
    [SerializeField]
    private Button btnConfirm;
    [SerializeField]
    private Button btnCancel;

    private readonly float SPACE_SIZE = 133;
    private readonly float SPACE_SIZE2 = 232;
    private readonly float MIN_SIZE = 268;

    private float _txtOriginHeight;
    private float _txtOriginContentHeight;
    private VideoType _videoType = VideoType.None;
    private UnityEngine.Events.UnityAction _finishAction;

    public void ShowPanel(string title,string content,UnityEngine.Events.UnityAction action,string positive,string nagative, VideoType type)
    {
        btnCancel.onClick.AddListener(OnClose);        
        InitUI(positive, nagative);

        _videoType = type;
        _finishAction = action;
        // Layout is forced before measuring, so the stored heights belong to the authored texts,
        // not to the new ones.
        Canvas.ForceUpdateCanvases();
        _txtOriginHeight = txtTitle.GetComponent<RectTransform>().rect.height;
        _txtOriginContentHeight = txtContent.GetComponent<RectTransform>().rect.height;
        txtTitle.text = title;
        txtContent.text = content;
        btnConfirm.onClick.AddListener(OnClickVideo);

        UpdateContent();
    }

    private void InitUI(string positive, string negative)
    {
        var isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        if (string.IsNullOrEmpty(positive))
        {
            txtSpConfirm.text = isChinese ? "确定" : "Confirm";
        }
        else
        {
            txtSpConfirm.text = positive;
        }
        if (string.IsNullOrEmpty(negative))
        {
            txtCancel.text = isChinese ? "取消" : "Cancel";
        }
        else
        {
            txtCancel.text = negative;
        }
    }

    void Update()
    {
        if(_videoType != VideoType.None)
        {
            // While a video type is set, confirm is usable only when that ad is ready.
            btnConfirm.interactable = Singleton<AdsManager>.Instance.isAdsReady(_videoType);
        }
    }

    private void UpdateContent()
    {
        Canvas.ForceUpdateCanvases();

        var actualHeight = txtTitle.GetComponent<RectTransform>().rect.height;
        // Text that grew taller than its original rect is aligned to the top center.
        if(actualHeight > _txtOriginHeight)
        {
            txtTitle.alignment = TextAnchor.UpperCenter;
        }
        var actualContentHeight = txtContent.GetComponent<RectTransform>().rect.height;
        if (actualContentHeight > _txtOriginContentHeight)
        {
            txtContent.alignment = TextAnchor.UpperCenter;
        }


        Vector2 newSize = ImgBack.rect.size;
        float addSize = 0;
        // Height is 133 plus the content height, or 232 plus the title height when content is
        // hidden, and never below 268. Content 100 gives 233, raised to 268; content 200 gives
        // 333.
        if (txtContent.gameObject.activeSelf)
        {
            addSize = SPACE_SIZE + txtContent.GetComponent<RectTransform>().rect.size.y;
        }
        else
        {
            var actualTitleHeight = txtTitle.GetComponent<RectTransform>().rect.size.y;
            addSize = SPACE_SIZE2 + actualTitleHeight;
            if(actualTitleHeight > _txtOriginHeight)
            {
                txtTitle.alignment = TextAnchor.UpperCenter;
            }
        }
        newSize.y = addSize > MIN_SIZE ? addSize : MIN_SIZE;
        ImgBack.sizeDelta = newSize;

        if (!Singleton<ConfigSaveFile>.Instance.IsChinese)
        {
            txtContent.lineSpacing = 1.2f;
        }
    }

    private void OnClickVideo()
    {
        Singleton<AdsManager>.Instance.ShowVideoAds(_videoType, delegate ()
        {
            // The reward runs before the dialog is destroyed; the callback may be null.
            _finishAction?.Invoke();
            OnClose();
        });
    }

    private void OnClose()
    {
        Destroy(gameObject);
    }
}
