/*
 * Cleans an InputField as it changes: strips every filterStr entry, then drops trailing characters
 * until Tools.GetLength is within MaxLength, where a multi-byte character counts as two; with 16,
 * that is eight such characters.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputLimit : MonoBehaviour
{
    [SerializeField]
    private string[] filterStr;
    private InputField input;
    [SerializeField]
    private int MaxLength = 16;

    void Start()
    {
        input = GetComponent<InputField>();
        input.onValueChanged.AddListener(OnInputChange);
    }

    private void OnInputChange(string content)
    {
        foreach (string s in filterStr)
        {
            content = content.Replace(s, string.Empty);
        }

        while(Tools.GetLength(content)>MaxLength)
        {
            content = content.Remove(content.Length - 1);
        }
        input.text = content;
    }
}
