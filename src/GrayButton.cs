/*
 * Adds gray-out to a Button on the same object: setting interactable enables or disables the
 * Button and swaps the Image between a gray material and a default sprite material.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrayButton : MonoBehaviour
{
    Material GrayMaterial;
    Material NormalMaterial;
    Image BtnImage;

    void Awake()
    {
        // Each instance creates its own two materials from shaders looked up by name.
        GrayMaterial = new Material(Shader.Find("Custom/Gray"));
        NormalMaterial = new Material(Shader.Find("Sprites/Default"));
        BtnImage = GetComponent<Image>();
    }

    public bool interactable
    {
        get
        {
            return GetComponent<Button>().interactable;
        }
        set
        {
            GetComponent<Button>().interactable = value;
            BtnImage.material = value ? NormalMaterial : GrayMaterial;
        }
    }
}
