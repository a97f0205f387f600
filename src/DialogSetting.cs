/*
 * Drives the settings dialog: effect and music switches, a Chinese or English choice, and restart
 * and exit buttons. Clicks only write flags on ConfigSaveFile. The dialog redraws itself from that
 * object's onAudioChanged, onMusicChanged and onLanguageChanged events, which Start subscribes to
 * after first drawing the current state. On the title screen, restart and exit are hidden and a
 * smaller background is used. Restart asks for confirmation and resets player data; exit does not
 * reset it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogSetting : MonoBehaviour
{
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text descEffect;
    [SerializeField]
    private Text descMusic;
    [SerializeField]
    private Text descLang;
    [SerializeField]
    private Button btnEffect;
    [SerializeField]
    private Button btnMusic;
    [SerializeField]
    private Button btnCN;
    [SerializeField]
    private Button btnEN;
    [SerializeField]
    private GameObject CNSelect;
    [SerializeField]
    private GameObject ENSelect;
    [SerializeField]
    private Button btnExit;
    [SerializeField]
    private SpecialText txtExit;
    [SerializeField]
    private Button btnRestart;
    [SerializeField]
    private SpecialText txtRestart;
    [SerializeField]
    private Image ImgBack;
    [SerializeField]
    private Sprite ImgLittle;

    // Start is called before the first frame update
    void Start()
    {
        InitUI();

        UpdateLang(Singleton<ConfigSaveFile>.Instance.IsChinese);

        CheckStatus();
        Singleton<ConfigSaveFile>.Instance.onAudioChanged.AddListener(SettingChange);
        Singleton<ConfigSaveFile>.Instance.onMusicChanged.AddListener(SettingChange);
        Singleton<ConfigSaveFile>.Instance.onLanguageChanged.AddListener(UpdateLang);
    }

    private void InitUI()
    {
        btnEffect.onClick.AddListener(OnClickEffect);
        btnMusic.onClick.AddListener(OnClickMusic);
        btnCN.onClick.AddListener(OnClickCN);
        btnEN.onClick.AddListener(OnClickEN);
        btnExit.onClick.AddListener(OnClickExit);
        btnRestart.onClick.AddListener(OnClickRestart);

        CheckIsTitle();
    }

    private void CheckIsTitle()
    {
        // The title scene is recognized by the presence of an object named TitleManager.
        if(GameObject.Find("TitleManager"))
        {
            btnExit.gameObject.SetActive(false);
            btnRestart.gameObject.SetActive(false);

            ImgBack.sprite = ImgLittle;
            // The background is resized to the small sprite's own pixel size.
            ImgBack.GetComponent<RectTransform>().sizeDelta = ImgLittle.rect.size;
        }
    }

    /// <summary>
    /// The flag passed by the event is ignored; both switches are re-read from the config.
    /// </summary>
    private void SettingChange(bool b)
    {
        CheckStatus();
    }

    private void CheckStatus()
    {
        btnEffect.GetComponent<SwitchButton>().isButtonOn = Singleton<ConfigSaveFile>.Instance.IsAudioOn;
        btnMusic.GetComponent<SwitchButton>().isButtonOn = Singleton<ConfigSaveFile>.Instance.IsMusicOn;
    }

    private void UpdateLang(bool isChinese)
    {
        txtTitle.text = isChinese ? "设置" : "Setting";
        descEffect.text = isChinese ? "音效:" : "Effect:";
        descMusic.text = isChinese ? "音乐:" : "Music:";
        descLang.text = isChinese ? "语言:" : "Language:";
        txtExit.text = isChinese ? "退出游戏" : "Exit Game";
        txtRestart.text = isChinese ? "重新开始" : "Restart\nGame";
        txtRestart.fontSize = isChinese ? 42 : 36;
        CNSelect.SetActive(isChinese);
        ENSelect.SetActive(!isChinese);

        // Each switch is told to refresh its content after the language texts change.
        btnEffect.GetComponent<SwitchButton>().UpdateContent();
        btnMusic.GetComponent<SwitchButton>().UpdateContent();
    }

    private void OnClickEffect()
    {
        // The new value is the opposite of what the switch currently shows. The switch itself is
        // set again by CheckStatus when onAudioChanged fires.
        bool isOn = btnEffect.GetComponent<SwitchButton>().isButtonOn;

        Singleton<ConfigSaveFile>.Instance.IsAudioOn = !isOn;
    }

    private void OnClickMusic()
    {
        bool isOn = btnMusic.GetComponent<SwitchButton>().isButtonOn;

        Singleton<ConfigSaveFile>.Instance.IsMusicOn = !isOn;
    }

    private void OnClickCN()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();

        Singleton<ConfigSaveFile>.Instance.IsChinese = true;
    }

    private void OnClickEN()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();

        Singleton<ConfigSaveFile>.Instance.IsChinese = false;
    }

    private void OnClickRestart()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();

        string content = Singleton<ConfigSaveFile>.Instance.IsChinese ? "确定要重新开始游戏吗?" : "Are you sure you want to start game again?";
        // The reset happens only in the confirm callback: the game loop stops, dialogs are
        // cleared, Bankrupt resets player data, music switches to the common track and the title
        // scene loads.
        Singleton<DialogManager>.Instance.ShowConfirm(string.Empty, content,delegate () {
            Singleton<GameTimeLoop>.Instance.IsLoopStart = false;
            Singleton<DialogManager>.Instance.RemoveAllDialog(true);
            Singleton<PlayerData>.Instance.Bankrupt();
            Singleton<BGMManager>.Instance.PlayBGM(BGMType.Common);
            SceneManager.LoadScene(ConstantData.SCENE_TITLE);
        }, string.Empty, string.Empty);
    }

    private void OnClickExit()
    {
        Singleton<AudioManager>.Instance.PlayClickAudio();

        // Same path as restart but without Bankrupt or the music change, so player data is not
        // reset here.
        Singleton<GameTimeLoop>.Instance.IsLoopStart = false;
        Singleton<DialogManager>.Instance.RemoveAllDialog(true);
        SceneManager.LoadScene(ConstantData.SCENE_TITLE);
    }
}
