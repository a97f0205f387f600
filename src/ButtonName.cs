/*
 * Localizes a button's label. On Start, and whenever the names change, it reads the language flag
 * from ConfigSaveFile and writes the Chinese or English string, font size or sprite to the targets
 * chosen by nameType. UpdateLang can be called again at any time to re-apply the current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonName : MonoBehaviour
{
    [SerializeField]
    private Text txtName;
    [SerializeField]
    private Image imgName;
    [SerializeField]
    private SpecialText txtSpName;

    /// <summary>
    /// Selects which targets UpdateLang fills; BOTH fills txtName and imgName, never txtSpName.
    /// </summary>
    enum NameType
    {
        TEXT,
        SPECIALTEXT,
        IMAGE,
        BOTH
    }
    [SerializeField]
    private NameType nameType = NameType.TEXT;

    [SerializeField]
    private string NameCN;
    [SerializeField]
    private string NameEN;
    [SerializeField]
    private Sprite ImageCN;
    [SerializeField]
    private Sprite ImageEN;
    [SerializeField]
    private int FontSizeCN;
    [SerializeField]
    private int FontSizeEn;

    void Start()
    {
        UpdateLang();
    }

    /// <summary>
    /// Stores both names and re-applies at once, so the label changes without waiting for another
    /// UpdateLang.
    /// </summary>
    public void SetButtonName(string nameCN, string nameEN)
    {
        NameCN = nameCN;
        NameEN = nameEN;
        UpdateLang();
    }

    public void UpdateLang()
    {
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        switch (nameType)
        {
            case NameType.TEXT:
                InitWithText(isChinese);
                break;
            case NameType.SPECIALTEXT:
                InitWithSpecialText(isChinese);
                break;
            case NameType.IMAGE:
                InitWithImage(isChinese);
                break;
            case NameType.BOTH:
                InitWithText(isChinese);
                InitWithImage(isChinese);
                break;
        }
    }

    private void InitWithSpecialText(bool isChinese)
    {
        txtSpName.text = isChinese ? NameCN : NameEN;
        txtSpName.fontSize = isChinese ? FontSizeCN : FontSizeEn;
    }

    private void InitWithText(bool isChinese)
    {
        txtName.text = isChinese ? NameCN : NameEN;
        txtName.fontSize = isChinese ? FontSizeCN : FontSizeEn;
    }

    private void InitWithImage(bool isChinese)
    {
        Sprite im = isChinese?ImageCN : ImageEN;
        imgName.sprite = im;
        // The RectTransform is resized to the sprite's own rect, so Chinese and English sprites of
        // different sizes each show at their own size.
        imgName.GetComponent<RectTransform>().sizeDelta = im.rect.size;
    }

    /// <summary>
    /// The button's own Image is always toggled; the second target is the Text beside txtSpName
    /// when that reference is assigned, and imgName otherwise.
    /// </summary>
    public void SetHide(bool hide)
    {
        GetComponent<Image>().enabled = !hide;
        if (txtSpName)
        {
            txtSpName.GetComponent<Text>().enabled = !hide;
        }
        else
        {
            imgName.enabled = !hide;
        }
    }

}
