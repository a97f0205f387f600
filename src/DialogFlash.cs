/*
 * Shows a short message that closes itself after one second or on a click, animating out before
 * the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogFlash : MonoBehaviour
{
    [SerializeField]
    Text txtContent;

    bool bIsShowing;

    public void ShowFlash(string content)
    {
        txtContent.text = content;

        GetComponent<Button>().onClick.AddListener(ShowOut);

        Invoke("ShowOut", 1.0f);
    }

    void ShowOut()
    {
        // This guard lets the click and the timed call start the closing animation only once.
        if (bIsShowing)
        {
            return;
        }
        bIsShowing = true;
        GetComponent<Animator>().SetTrigger("ShowOut");
    }

    public void OnShowOut()
    {
        Destroy(gameObject);
    }
}
