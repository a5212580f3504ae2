// Stand-in for the video ad service: there are no ads here, so every request reports that none was shown; nothing leaves the machine.
using UnityEngine;
using System;

public class VideoAdManager : Singleton<VideoAdManager>
{
    public static event Action<bool> onVideoFinished;

    public void ShowVideoAd()
    {
        if (onVideoFinished != null)
        {
            onVideoFinished(false);
        }
    }
}
