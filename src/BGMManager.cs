/*
 * Plays one of three clips on a single AudioSource, starting with the common track, and follows
 * ConfigSaveFile's music setting by muting rather than stopping.
 */
using UnityEngine;

/// <summary>
/// Background music, muted while the music setting is off.
/// </summary>
public class BGMManager : Singleton<BGMManager>
{
    [SerializeField]
    private AudioSource MusicSource;
    [SerializeField]
    private AudioClip CommonClip;
    [SerializeField]
    private AudioClip ResearchClip;
    [SerializeField]
    private AudioClip TranningClip;

    void Start()
    {
        Singleton<ConfigSaveFile>.Instance.onMusicChanged.AddListener(OnMusicChanged);
        PlayBGM(BGMType.Common);
    }

    public void PlayBGM(BGMType type)
    {
        switch (type)
        {
            case BGMType.Research:
                MusicSource.clip = ResearchClip;
                break;
            case BGMType.Tranning:
                MusicSource.clip = TranningClip;
                break;
            default:
                MusicSource.clip = CommonClip;
                break;
        }
        // Mute is reapplied on every switch, so a new track starts silent while music is off; any
        // other type value falls back to the common clip.
        MusicSource.mute = !Singleton<ConfigSaveFile>.Instance.IsMusicOn;
        MusicSource.Play();
    }

    private void OnMusicChanged(bool isOn)
    {
        MusicSource.mute = !isOn;
    }
}
