/*
 * Confirms one bet. A copy is created for each request and filled by InitWithPos. On confirm it
 * asks BettingManager to place the bet, tells DialogBet when the bet succeeds, and then destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PanelConfirm : MonoBehaviour
{
    [SerializeField]
    private Text descBase;
    [SerializeField]
    private Text descPos;
    [SerializeField]
    private Text txtPos;
    [SerializeField]
    private Text descLimit;
    [SerializeField]
    private Text txtLimit;
    [SerializeField]
    private Button btnConfirm;
    [SerializeField]
    private SpecialText txtConfirm;

    private int BetAreaID;

    private void Awake()
    {
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        descPos.text = isChinese ? "投注位置:" : "Place of bet:";
        descPos.fontSize = isChinese ? 48 : 32;
        txtPos.fontSize = isChinese ? 60 : 32;
        descLimit.text = isChinese? "科技点数:" : "Tech Pts:";

        // Builds a format template with a {0} slot; the Chinese version wraps the name in a
        // rich-text size tag.
        descBase.text = descPos.text + (isChinese? " <size=60>{0}</size>" : " {0}");
        descBase.fontSize = isChinese ? 48 : 32;

        txtConfirm.text = isChinese ? "确定" : "Bet";
        btnConfirm.onClick.AddListener(OnClickConfirm);
    }

    public void InitWithPos(int id)
    {
        BetAreaID = id;
        txtLimit.text = Singleton<BettingManager>.Instance.CurBetLimit.ToString();
        // Line breaks in the bet name become spaces so the name reads on one line.
        txtPos.text = Singleton<BettingManager>.Instance.GetBetName(id).Replace("\n", " ");
        // Fills the template built in Awake; the placeholder is consumed, so this expects one call
        // per instance.
        descBase.text = string.Format(descBase.text, txtPos.text);
    }

    private void OnClickConfirm()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        if (Singleton<BettingManager>.Instance.Bet(BetAreaID))
        {
            Singleton<DialogBet>.Instance.UpdateBetSucc(BetAreaID);
        }
        // The panel closes whether or not the bet succeeded.
        Destroy(gameObject);
    }

}
