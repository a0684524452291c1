// Stand-in for the ad service: an ad is always loaded, a rewarded ad plays to its end, and an
// interstitial is only logged.
using System;
using UnityEngine;

public class AdManager
{
    public static AdManager Instance { get; } = new AdManager();

    public bool IsReady()
    {
        return true;
    }

    /// <summary>Plays the rewarded ad to its end, so the first callback runs.</summary>
    public void ShowAd(string placement, Action onFinished, Action onFailed)
    {
        Debug.Log("rewarded ad played");
        onFinished();
    }

    public void ShowInstlAd()
    {
        Debug.Log("interstitial shown");
    }
}
