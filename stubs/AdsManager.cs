// Plain stand-in for the ad service's rewarded video: a video is always ready, and showing it
// reports at once that it was watched to the end. No ad network is reached.
using System;
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    public bool IsRewardLoaded()
    {
        return true;
    }

    public void ShowVideoReward(Action<bool> onFinished)
    {
        Debug.Log("[Ads] rewarded video shown");
        onFinished(true);
    }
}
