// Stand-in for the ad and analytics services: screens and interstitials are only logged (none
// once ads are removed), and a rewarded video reports its completion a moment after it is asked
// for, never inside the call.
using System;
using UnityEngine;

public static class ConsoliAds
{
    public static event Action onRewardedVideoAdCompletedEvent;

    internal static void rewardedVideoCompleted()
    {
        if (onRewardedVideoAdCompletedEvent != null) onRewardedVideoAdCompletedEvent();
    }
}

public static class ConsoliGSSUtills
{
    // The service keeps the removal on the phone, as the game keeps its own settings.
    const string adsRemovedKey = "ConsoliAdsRemoved";

    public static void logScreen(string screen) { Console.WriteLine("screen: " + screen); }

    public static void showAd(int place)
    {
        if (PlayerPrefs.GetInt(adsRemovedKey) == 0) Console.WriteLine("ad: interstitial " + place);
    }

    public static void hideBanner() { Console.WriteLine("ad: banner hidden"); }

    public static void showRewardedVideo()
    {
        Console.WriteLine("ad: rewarded video");
        Engine.after(1, ConsoliAds.rewardedVideoCompleted);
    }

    public static void SendEmail(string subject) { Console.WriteLine("e-mail: " + subject); }

    public static void removeAds() { PlayerPrefs.SetInt(adsRemovedKey, 1); }
}
