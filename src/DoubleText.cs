/*
 * A Text that copies its text, font and size to the Text on its first child on every vertex
 * refresh, and forces its own colour to white.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoubleText : Text
{
    private Text txtSupport;

    protected override void Awake()
    {
        txtSupport = transform.GetChild(0).GetComponent<Text>();
    }

    public override void SetVerticesDirty()
    {
        txtSupport.text = text;
        txtSupport.font = font;
        txtSupport.fontSize = fontSize;
        color = Color.white;
        base.SetVerticesDirty();
    }
}
