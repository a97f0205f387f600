// Stand-in for the video-ad service (no ad network here): a video is logged and counts as watched
// to the end while ads are ready.
using UnityEngine;
using UnityEngine.Events;

public class AdsManager : Singleton<AdsManager>
{
    /// <summary>
    /// Ready unless a test's own call sets it false.
    /// </summary>
    public bool AdsAvailable = true;

    public bool isAdsReady(VideoType type)
    {
        return AdsAvailable;
    }

    public void ShowVideoAds(VideoType type, UnityAction onFinish)
    {
        Debug.Log("Video ad: " + type + (AdsAvailable ? " finished" : " not ready"));
        if (AdsAvailable)
        {
            onFinish();
        }
    }
}
