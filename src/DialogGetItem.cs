/*
 * Announces an obtained item with its sprite and name, spins a light behind it at 60 degrees per
 * second, and destroys itself after five seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogGetItem : MonoBehaviour
{
    [SerializeField]
    Transform imgLight;
    [SerializeField]
    Image imgItem;
    [SerializeField]
    Text txtName;
    [SerializeField]
    Text descName;

    public void InitWithItem(Sprite sprite, string name)
    {
        imgItem.sprite = sprite;
        // Sizes the image to the sprite's own pixel rectangle so it is drawn unscaled.
        imgItem.GetComponent<RectTransform>().sizeDelta = sprite.rect.size;
        txtName.text = name;
        descName.text = Singleton<ConfigSaveFile>.Instance.IsChinese ? "恭喜获得" : "Congratulations";
        Invoke("AutoClose", 5.0f);
    }

    void Update()
    {
        imgLight.Rotate(new Vector3(0, 0, 60.0f * Time.deltaTime));
    }

	void AutoClose()
    {
        Destroy(gameObject);
    }
}
