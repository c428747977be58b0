// Stand-in for the MoPub SDK, an ad service that is not rebuilt here. It plays an ad network that
// fills every request unless Fills is turned off, raises the events that AdsManagerEventListener
// listens to, and says each ad shown and each banner change.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Imitates the MoPub SDK with no network: a request loads or fails at once, according to Fills.
/// Showing an ad raises its events within the same call, where the real SDK reports them later from
/// native callbacks.
/// </summary>
public enum MoPubAdPosition { TopCenter, BottomCenter }

public class MoPubMediationSetting { }

public class MoPubManager
{
    public class MoPubReward { }
    public class RewardedVideoData { public string adUnitId; }

    public static Action<float> onAdLoadedEvent;
    public static Action<string> onAdFailedEvent, onAdClickedEvent, onAdExpandedEvent, onAdCollapsedEvent;
    public static Action<string> onInterstitialLoadedEvent, onInterstitialFailedEvent, onInterstitialShownEvent,
        onInterstitialClickedEvent, onInterstitialDismissedEvent, onInterstitialExpiredEvent;
    public static Action<string> onRewardedVideoLoadedEvent, onRewardedVideoFailedEvent, onRewardedVideoExpiredEvent,
        onRewardedVideoShownEvent, onRewardedVideoClickedEvent, onRewardedVideoFailedToPlayEvent, onRewardedVideoClosedEvent,
        onRewardedVideoLeavingApplicationEvent;
    public static Action<RewardedVideoData> onRewardedVideoReceivedRewardEvent;
}

public static class MoPub
{
    /// <summary>Whether the network fills requests; off, a request fails and a rewarded video cannot play.</summary>
    public static bool Fills = true;

    public static void loadBannerPluginsForAdUnits(string[] adUnitIds) { }
    public static void loadInterstitialPluginsForAdUnits(string[] adUnitIds) { }
    public static void loadRewardedVideoPluginsForAdUnits(string[] adUnitIds) { }
    public static void initializeRewardedVideo() { }

    public static void createBanner(string adUnitId, MoPubAdPosition position) => Engine.Say($"banner {adUnitId} created at {position}");
    public static void showBanner(string adUnitId, bool shouldShow) => Engine.Say($"banner {adUnitId} {(shouldShow ? "shown" : "hidden")}");
    public static void destroyBanner(string adUnitId) => Engine.Say($"banner {adUnitId} destroyed");

    public static void requestInterstitialAd(string adUnitId, string keywords)
    {
        if (Fills) MoPubManager.onInterstitialLoadedEvent?.Invoke(adUnitId); else MoPubManager.onInterstitialFailedEvent?.Invoke("no fill for " + adUnitId);
    }

    public static void showInterstitialAd(string adUnitId)
    {
        Engine.Say($"interstitial {adUnitId} shown");
        MoPubManager.onInterstitialShownEvent?.Invoke(adUnitId);
        // Dismissed follows shown at once, so the ad is closed before this call returns.
        MoPubManager.onInterstitialDismissedEvent?.Invoke(adUnitId);
    }

    public static void requestRewardedVideo(string adUnitId, List<MoPubMediationSetting> mediationSettings, string keywords,
        double latitude, double longitude, string customerId)
    {
        if (Fills) MoPubManager.onRewardedVideoLoadedEvent?.Invoke(adUnitId); else MoPubManager.onRewardedVideoFailedEvent?.Invoke("no fill for " + adUnitId);
    }

    public static void showRewardedVideo(string adUnitId)
    {
        if (Fills)
        {
            Engine.Say($"rewarded video {adUnitId} shown");
            MoPubManager.onRewardedVideoShownEvent?.Invoke(adUnitId);
            MoPubManager.onRewardedVideoReceivedRewardEvent?.Invoke(new MoPubManager.RewardedVideoData { adUnitId = adUnitId });
        }
        else
        {
            Engine.Say($"rewarded video {adUnitId} failed to play");
            MoPubManager.onRewardedVideoFailedToPlayEvent?.Invoke("cannot play " + adUnitId);
        }
        MoPubManager.onRewardedVideoClosedEvent?.Invoke(adUnitId);
    }

    public static List<MoPubManager.MoPubReward> getAVailableRewards(string adUnitId) => new List<MoPubManager.MoPubReward>();
}
