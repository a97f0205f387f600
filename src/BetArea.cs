/*
 * Binds a button to one bet spot id: Awake wires the click, InitWithID names the object BetArea
 * plus the id and sets its label from BettingManager, and a click plays the click sound and asks
 * DialogBet to confirm that id.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One spot of the bet dialog; a click opens its confirm panel.
/// </summary>
public class BetArea : MonoBehaviour
{
    [SerializeField]
    private Text txtName;

    private Button btnArea;
    private int AreaID;

    void Awake()
    {
        btnArea = GetComponent<Button>();
        btnArea.onClick.AddListener(OnClickArea);
    }

    public void InitWithID(int id)
    {
        AreaID = id;
        name = "BetArea" + id;
        txtName.text = Singleton<BettingManager>.Instance.GetBetName(id);
    }

    public void SetStatus(bool isActive)
    {
        btnArea.interactable = isActive;
    }

    public void SetBetSucc()
    {
        SetStatus(false);
    }

    private void OnClickArea()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        Singleton<DialogBet>.Instance.ShowConfirm(AreaID);
    }
}
