/*
 * Puts a gray overlay on a button while it is not interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadowButton : MonoBehaviour
{
    [SerializeField]
    private Image ImgProty;
    private Image ImgShadow;
    [SerializeField]
    private Color GrayColor = new Color(0, 0, 0, 0.25f);

    void Awake()
    {
        // Clones the ImgProty prefab as a child, gives it this object's sprite, tints it with
        // GrayColor and sizes it to the sprite's pixel size; it stays hidden until interactable is
        // set to false.
        ImgShadow = GameObject.Instantiate<Image>(ImgProty, transform);
        ImgShadow.sprite = GetComponent<Image>().sprite;
        ImgShadow.color = GrayColor;
        ImgShadow.GetComponent<RectTransform>().sizeDelta = ImgShadow.sprite.rect.size;
        ImgShadow.gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置是否可以点击 
    /// </summary>
    public bool interactable
    {
        get
        {
            return GetComponent<Button>().interactable;
        }
        set
        {
            GetComponent<Button>().interactable = value;
            ImgShadow.gameObject.SetActive(!value);
        }
    }
}
