using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Markets the game in development, which raises its sales.
/// </summary>
public class PanelMarket : MonoBehaviour
{
    private readonly float MARKET_FACTOR = 1.5f;

    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Button btnMarket;
    [SerializeField]
    private SpecialText txtMarket;

    void Start()
    {
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        txtTitle.text = isChinese ? "推广游戏" : "Marketing";
        txtMarket.text = isChinese ? "开始推广" : "Promote";
        btnMarket.onClick.AddListener(OnClickMarket);
    }

    private void OnClickMarket()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();
        PlayerData data = Singleton<PlayerData>.Instance;
        data.CurrentDevGame.MarketFactor = MARKET_FACTOR;
        // Assigning the progress back saves; the CurrentDevGame setter would reset it.
        data.CurrentDevGameTime = data.CurrentDevGameTime;
        Singleton<DialogProcessing>.Instance.UpdateMakePanel();
        Destroy(gameObject);
    }
}
