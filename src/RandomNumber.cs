/*
 * Assigning text rolls the Text through ten random digits at 0.1-second steps, about one second,
 * then shows the assigned number.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RandomNumber : MonoBehaviour
{
    private Text txtUI;
    private void Awake()
    {
        txtUI = GetComponent<Text>();
    }

    public int text
    {
        // Each assignment starts its own coroutine.
        set { StartCoroutine(RandNumber(value)); }
    }

    private IEnumerator RandNumber(int number)
    {
        int count = 10;
        while (count-- > 0)
        {
            yield return new WaitForSeconds(0.1f);
            txtUI.text = Random.Range(0, 10).ToString();
        }
        txtUI.text = number.ToString();
    }
}
