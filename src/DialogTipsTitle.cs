/*
 * Shows a titled tip dialog whose background height follows its text. InitWithInfo records the
 * title's original height, fills the texts, labels the confirm button and adds an optional extra
 * confirm callback. UpdateContent then resizes the background. Confirm always plays the click
 * sound and destroys the dialog, as well as running any callback passed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogTipsTitle : MonoBehaviour
{
    [SerializeField]
    private RectTransform ImgBack;
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtContent;
    [SerializeField]
    private GameObject btnClose;
    [SerializeField]
    private Button btnConfirm;
    [SerializeField]
    private SpecialText txtConfirm;

    private readonly float SPACE_SIZE = 170;
    private readonly float SPACE_SIZE2 = 232;
    private readonly float MIN_SIZE = 268;

    private float _txtOriginHeight;

    // Start is called before the first frame update
    void Start()
    {
        // The object is given a fixed name, dropping the suffix Unity adds to instantiated clones.
        name = "DialogTipsTitle";
        btnConfirm.onClick.AddListener(OnClickConfirm);
    }

    public void InitWithInfo(string title,string content,UnityEngine.Events.UnityAction call,string confirm,bool withClose)
    {
        Canvas.ForceUpdateCanvases();
        _txtOriginHeight = txtTitle.GetComponent<RectTransform>().rect.size.y;

        txtTitle.text = title;
        txtContent.text = content;
        Debug.Log(string.Format("Calc Len:{0},C# Len:{1}", Tools.GetLength(content), content.Length));
        // The outline is turned on only when Tools.GetLength equals the plain character count, and
        // only if an Outline component exists.
        if (Tools.GetLength(content) == content.Length)
        {
            var outline = txtContent.GetComponent<Outline>();
            if (outline)
            {
                outline.enabled = true;
            }
        }
        if (call != null)
            btnConfirm.onClick.AddListener(call);
        btnClose.SetActive(withClose);
        if (string.IsNullOrEmpty(confirm))
        {
            txtConfirm.text = Singleton<ConfigSaveFile>.Instance.IsChinese ? "确认" : "Confirm";
        }
        else
        {
            txtConfirm.text = confirm;
        }

        UpdateContent();
    }

    private void UpdateContent()
    {
        Canvas.ForceUpdateCanvases();

        Vector2 newSize = ImgBack.rect.size;
        float addSize = 0;
        // Height is 170 plus the content height, or 232 plus the title height when content is
        // hidden, and never below 268. Content 50 gives 220, raised to 268; content 150 gives 320.
        if (txtContent.gameObject.activeSelf)
        {
            addSize = SPACE_SIZE + txtContent.GetComponent<RectTransform>().rect.size.y;
        }
        else
        {
            var actualTitleHeight = txtTitle.GetComponent<RectTransform>().rect.size.y;
            addSize = SPACE_SIZE2 + actualTitleHeight;
            if (actualTitleHeight > _txtOriginHeight)
            {
                txtTitle.alignment = TextAnchor.UpperCenter;
            }
        }
        newSize.y = addSize > MIN_SIZE ? addSize : MIN_SIZE;
        Debug.Log("New size:" + newSize);
        ImgBack.sizeDelta = newSize;
    }

    private void OnClickConfirm()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        Destroy(gameObject);
    }
}
