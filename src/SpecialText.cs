/*
 * Mirrors text, font size and color onto two Text components, and the getters read back from
 * txtParent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialText : MonoBehaviour
{
    [SerializeField]
    private Text txtParent;
    [SerializeField]
    private Text txtSon;
	void Awake ()
    {
	}

    public string text
    {
        get
        {
            return txtParent.text;
        }
        set
        {
            // When a rich-text color tag is present, txtSon gets the text as given. txtParent gets
            // it with the six characters after the first "color=#" replaced by 000000 wherever
            // they occur, so the value needs those six characters to exist.
            if (value.Contains("color=#"))
            {
                string colorCode = value.Substring(value.IndexOf("color") + 7, 6);
                txtParent.text = value.Replace(colorCode, "000000");
                txtSon.text = value;
            }
            else
            {
                txtParent.text = value;
                txtSon.text = value;
            }
        }
    }

    public int fontSize
    {
        get
        {
            return txtParent.fontSize;
        }
        set
        {
            txtParent.fontSize = value;
            txtSon.fontSize = value;
        }
    }

    public Color color
    {
        get
        {
            return txtParent.color;
        }
        set
        {
            txtParent.color = value;
            txtSon.color = value;
        }
    }
}
