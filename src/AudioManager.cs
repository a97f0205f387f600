using UnityEngine;

/// <summary>
/// Sound effects, played only while the sound setting is on.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    [SerializeField]
    private AudioSource EffectSource;
    [SerializeField]
    private AudioClip ClickClip;

    public void PlayClickAudio()
    {
        if (Singleton<ConfigSaveFile>.Instance.IsAudioOn)
        {
            EffectSource.PlayOneShot(ClickClip);
        }
    }
}
