/*
 * An on/off toggle display: setting isButtonOn stores the state and swaps the sprite, the label
 * position and the label text together.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 簡易ボタンスクリプト
/// </summary>
public class SwitchButton : MonoBehaviour
{
    [SerializeField]
    private Sprite OnSprite;
    [SerializeField]
    private Sprite OffSprite;

    [SerializeField]
    private Vector3 OnPos;
    [SerializeField]
    private Vector3 OffPos;

    [SerializeField]
    private Text txtButton;
    private Image image;
    private bool isOn;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    /// <summary>
    /// 按钮状态
    /// </summary>
    public bool isButtonOn
    {
        get
        {
            return isOn;
        }
        // Only the setter updates the visuals, so nothing changes on screen until it is first
        // assigned.
        set
        {
            isOn = value;
            if (value)
            {
                ShowOn();
            }
            else
            {
                ShowOff();
            }
        }
    }

    private void ShowOn()
    {
        image.sprite = OnSprite;
        txtButton.transform.localPosition = OnPos;
        UpdateContent();
    }
    private void ShowOff()
    {
        image.sprite = OffSprite;
        txtButton.transform.localPosition = OffPos;
        UpdateContent();
    }
    /// <summary>
    /// Public so the label can be refreshed after a language change without touching the sprite or
    /// position; it reads the ConfigSaveFile language flag on each call.
    /// </summary>
    public void UpdateContent()
    {
        //中英切换化
        string content = string.Empty;
        if (isOn)
        {
            content = Singleton<ConfigSaveFile>.Instance.IsChinese ? "开" : "ON";
        }
        else
        {
            content = Singleton<ConfigSaveFile>.Instance.IsChinese ? "关" : "OFF";
        }
        txtButton.text = content;
    }
}
