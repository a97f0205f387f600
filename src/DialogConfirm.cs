/*
 * Confirm/cancel popup set up through ShowPanel: both buttons destroy it, and the confirm button
 * also runs the given action. Button labels fall back to a Chinese or English default chosen by
 * the ConfigSaveFile language flag. After layout is forced, the background height is resized to
 * fit the title or the content. When a video type is set, Update keeps the confirm button disabled
 * until AdsManager reports that ad as ready.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DialogConfirm : MonoBehaviour
{
    [SerializeField]
    private RectTransform ImgBack;
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtContent;
    [SerializeField]
    private SpecialText txtConfirm;
    [SerializeField]
    private SpecialText txtSpConfirm;
    [SerializeField]
    private SpecialText txtCancel;
    [SerializeField]
    private Button btnConfirm;
    [SerializeField]
    private Button btnCancel;

    private float _txtOriginHeight;
    private float _txtOriginContentHeight;

    /// <summary>
    /// These are the vertical padding added to the content height, the padding added to the title
    /// height when content is hidden, and the minimum background height.
    /// </summary>
    private readonly float SPACE_SIZE = 133;
    private readonly float SPACE_SIZE2 = 232;
    private readonly float MIN_SIZE = 268;

    private VideoType _videoType = VideoType.None;//广告播发类型

    private void InitUI(string positive, string negative)
    {
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        if (string.IsNullOrEmpty(positive))
        {
            txtConfirm.text = isChinese ? "确定" : "Confirm";
        }
        else
        {
            txtConfirm.text = positive;
        }

        if (string.IsNullOrEmpty(negative))
        {
            txtCancel.text = isChinese ? "取消" : "Cancel";
        }
        else
        {
            txtCancel.text = negative;
        }

        // A "#V" marker in the positive label switches to the SpecialText variant, shown with the
        // marker stripped; e.g. "#VWatch" shows "Watch".
        if (!string.IsNullOrEmpty(positive) && positive.Contains("#V"))
        {
            txtConfirm.gameObject.SetActive(false);
            txtSpConfirm.gameObject.SetActive(true);
            txtSpConfirm.text = positive.Replace("#V", string.Empty);
        }
        else
        {
            txtConfirm.gameObject.SetActive(true);
            txtSpConfirm.gameObject.SetActive(false);
        }
    }

    public void ShowPanel(string title, string content, UnityAction action, string positive, string negative)
    {
        // OnClose is added before action, so it is called first; Destroy waits until the end of
        // the frame, so action still runs.
        btnConfirm.onClick.AddListener(OnClose);
        btnCancel.onClick.AddListener(OnClose);
        InitUI(positive, negative);
        // Layout is forced and the heights are read before the new texts are set, so they are the
        // heights of the texts the prefab was built with, which UpdateContent uses as its
        // reference.
        Canvas.ForceUpdateCanvases();
        _txtOriginHeight = txtTitle.GetComponent<RectTransform>().rect.height;
        _txtOriginContentHeight = txtContent.GetComponent<RectTransform>().rect.height;

        txtTitle.text = title;
        txtContent.text = content;

        btnConfirm.onClick.AddListener(action);
        UpdateContent();
    }

    public void SetVideoAdsType(VideoType type)
    {
        _videoType = type;
    }

    void Update()
    {
        if(_videoType != VideoType.None)
        {
            btnConfirm.interactable = Singleton<AdsManager>.Instance.isAdsReady(_videoType);
        }
    }

    private void UpdateContent()
    {
        Canvas.ForceUpdateCanvases();
        float titleHeight = txtTitle.GetComponent<RectTransform>().rect.height;
        // A text that grew taller than its measured height is left aligned.
        if (titleHeight > _txtOriginHeight)
        {
            txtTitle.alignment = TextAnchor.MiddleLeft;
        }

        float contentHeight = txtContent.GetComponent<RectTransform>().rect.height;
        if (contentHeight > _txtOriginContentHeight)
        {
            txtContent.alignment = TextAnchor.MiddleLeft;
        }

        Vector2 size = ImgBack.rect.size;
        float y = 0;
        // E.g. a content height of 100 gives 133 + 100 = 233, raised to the 268 minimum; a content
        // height of 200 gives 333. The width keeps the current background width.
        if (txtContent.gameObject.activeSelf)
        {
            y = SPACE_SIZE + txtContent.GetComponent<RectTransform>().rect.size.y;
        }
        else
        {
            float titley = txtTitle.GetComponent<RectTransform>().rect.size.y;
            y = SPACE_SIZE2 + titley;
            if (titley > _txtOriginHeight)
            {
                txtTitle.alignment = TextAnchor.MiddleLeft;
            }
        }

        size.y = y;
        size.y = size.y > MIN_SIZE ? size.y : MIN_SIZE;

        ImgBack.sizeDelta = size;

        if (!Singleton<ConfigSaveFile>.Instance.IsChinese)
        {
            txtContent.lineSpacing = 1.2f;
        }
    }

    private void OnClose()
    {
        Destroy(gameObject);
    }
}
