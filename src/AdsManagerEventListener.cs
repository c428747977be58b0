/*
 * Connects the static MoPubManager events to AdsManager. OnEnable finds an AdsManager in the scene
 * and subscribes every handler, and OnDisable removes the same set. An interstitial load sets its
 * loaded flag; shown, dismissed and expired events clear it and request the unit again. Rewarded
 * events do the same and also write PlayerPrefs strings that RewardedVideoChecker polls each frame
 * to show its button, pay coins or report a missing video. The banner handlers and several others
 * are empty.
 */
using UnityEngine;

public class AdsManagerEventListener : MonoBehaviour
{
    /// <summary>
    /// The handlers call this without a null check, so an AdsManager must exist when this component
    /// is enabled.
    /// </summary>
    private AdsManager adsManager;

    // Lifecycle methods.
    private void OnEnable()
    {
		// Find AdsManager.
        try
        {
            // If no active AdsManager exists this is null and only a warning is logged.
            adsManager = FindObjectOfType<AdsManager>();
            if (adsManager == null)
            {
                Debug.LogWarning("AdsManager not initialized.");
            }
        }
        catch (UnityException e)
        {
            Debug.LogException(e);
        }


        // These events are static, so subscribing in OnEnable lets the handlers be added again
        // each time the component is re-enabled, matching the removals in OnDisable.
        MoPubManager.onAdLoadedEvent += onAdLoadedEvent;
        MoPubManager.onAdFailedEvent += onAdFailedEvent;
        MoPubManager.onAdClickedEvent += onAdClickedEvent;
        MoPubManager.onAdExpandedEvent += onAdExpandedEvent;
        MoPubManager.onAdCollapsedEvent += onAdCollapsedEvent;

        MoPubManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
        MoPubManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
        MoPubManager.onInterstitialShownEvent += onInterstitialShownEvent;
        MoPubManager.onInterstitialClickedEvent += onInterstitialClickedEvent;
        MoPubManager.onInterstitialDismissedEvent += onInterstitialDismissedEvent;
        MoPubManager.onInterstitialExpiredEvent += onInterstitialExpiredEvent;

        MoPubManager.onRewardedVideoLoadedEvent += onRewardedVideoLoadedEvent;
        MoPubManager.onRewardedVideoFailedEvent += onRewardedVideoFailedEvent;
        MoPubManager.onRewardedVideoExpiredEvent += onRewardedVideoExpiredEvent;
        MoPubManager.onRewardedVideoShownEvent += onRewardedVideoShownEvent;
        MoPubManager.onRewardedVideoClickedEvent += onRewardedVideoClickedEvent;
        MoPubManager.onRewardedVideoFailedToPlayEvent += onRewardedVideoFailedToPlayEvent;
        MoPubManager.onRewardedVideoReceivedRewardEvent += onRewardedVideoReceivedRewardEvent;
        MoPubManager.onRewardedVideoClosedEvent += onRewardedVideoClosedEvent;
        MoPubManager.onRewardedVideoLeavingApplicationEvent += onRewardedVideoLeavingApplicationEvent;
    }

    private void OnDisable()
    {
        // Every handler added in OnEnable is removed here.
        MoPubManager.onAdLoadedEvent -= onAdLoadedEvent;
        MoPubManager.onAdFailedEvent -= onAdFailedEvent;
        MoPubManager.onAdClickedEvent -= onAdClickedEvent;
        MoPubManager.onAdExpandedEvent -= onAdExpandedEvent;
        MoPubManager.onAdCollapsedEvent -= onAdCollapsedEvent;

        MoPubManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
        MoPubManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
        MoPubManager.onInterstitialShownEvent -= onInterstitialShownEvent;
        MoPubManager.onInterstitialClickedEvent -= onInterstitialClickedEvent;
        MoPubManager.onInterstitialDismissedEvent -= onInterstitialDismissedEvent;
        MoPubManager.onInterstitialExpiredEvent -= onInterstitialExpiredEvent;

        MoPubManager.onRewardedVideoLoadedEvent -= onRewardedVideoLoadedEvent;
        MoPubManager.onRewardedVideoFailedEvent -= onRewardedVideoFailedEvent;
        MoPubManager.onRewardedVideoExpiredEvent -= onRewardedVideoExpiredEvent;
        MoPubManager.onRewardedVideoShownEvent -= onRewardedVideoShownEvent;
        MoPubManager.onRewardedVideoClickedEvent -= onRewardedVideoClickedEvent;
        MoPubManager.onRewardedVideoFailedToPlayEvent -= onRewardedVideoFailedToPlayEvent;
        MoPubManager.onRewardedVideoReceivedRewardEvent -= onRewardedVideoReceivedRewardEvent;
        MoPubManager.onRewardedVideoClosedEvent -= onRewardedVideoClosedEvent;
        MoPubManager.onRewardedVideoLeavingApplicationEvent -= onRewardedVideoLeavingApplicationEvent;
    }

    // Banner events.
    private void onAdLoadedEvent(float height)
    {

    }

    private void onAdFailedEvent(string errorMsg)
    {
    }

    private void onAdClickedEvent(string adUnitId)
    {
    }

    private void onAdExpandedEvent(string adUnitId)
    {
    }

    private void onAdCollapsedEvent(string adUnitId)
    {
    }

    // Interstitial events.
    private void onInterstitialLoadedEvent(string adUnitId)
    {
        // Marks the unit as ready for showInterstatial to display.
        adsManager.interstatialAdLoaded(adUnitId);
    }

    private void onInterstitialFailedEvent(string errorMsg)
    {
    }

    private void onInterstitialShownEvent(string adUnitId)
    {
        // The flag is cleared as soon as the ad appears and a new request is made at once, so the
        // unit reloads while the ad is still on screen.
        adsManager.interstatialAdDismissed(adUnitId);
        MoPub.requestInterstitialAd(adUnitId, string.Empty);
    }

    private void onInterstitialClickedEvent(string adUnitId)
    {
    }

    private void onInterstitialDismissedEvent(string adUnitId)
    {
        // Repeats the shown-event work; clearing an already false flag and requesting again cause
        // no conflict in this class.
        adsManager.interstatialAdDismissed(adUnitId);
        MoPub.requestInterstitialAd(adUnitId, string.Empty);
    }

    private void onInterstitialExpiredEvent(string adUnitId)
    {
        // An expired ad cannot be shown, so the unit is marked unloaded and requested again.
        adsManager.interstatialAdDismissed(adUnitId);
        MoPub.requestInterstitialAd(adUnitId, string.Empty);
    }

    // Rewarded video events.
    private void onRewardedVideoLoadedEvent(string adUnitId)
    {
        // RewardedVideoChecker.Update reads this value every frame and activates its button once
        // it is "yes".
        PlayerPrefs.SetString("ActiveRewardedButton", "yes");
        var availableRewards = MoPub.getAVailableRewards(adUnitId);
        adsManager.rewardedAdLoaded(adUnitId);
        // Replaces any rewards cached earlier for this unit.
        adsManager.loadAvailableRewards(adUnitId, availableRewards);
      

    }

    private void onRewardedVideoFailedEvent(string errorMsg)
    {
    }

    private void onRewardedVideoExpiredEvent(string adUnitId)
    {
        adsManager.rewardedAdDismissed(adUnitId);
        // The request arguments match AdsManager.requestRewardedVideo, and the mediation list is
        // read through AdsManager.Instance.
        MoPub.requestRewardedVideo(adUnitId, AdsManager.Instance.mediationSettings, "rewarded, video, mopub", 37.7833, 122.4167, "customer101");
    }

    private void onRewardedVideoShownEvent(string adUnitId)
    {
        // The closed handler reads this flag to tell a watched video from one that never appeared.
        PlayerPrefs.SetString("RewardedShown", "yes");
        adsManager.rewardedAdDismissed(adUnitId);
        MoPub.requestRewardedVideo(adUnitId, AdsManager.Instance.mediationSettings, "rewarded, video, mopub", 37.7833, 122.4167, "customer101");
    }

    private void onRewardedVideoClickedEvent(string adUnitId)
    {
    }

    private void onRewardedVideoFailedToPlayEvent(string errorMsg)
    {
    }

    /// <summary>
    /// Does nothing; the coin payout in this code comes instead from the "RewardedVideoFinished"
    /// flag set in the closed handler.
    /// </summary>
    private void onRewardedVideoReceivedRewardEvent(MoPubManager.RewardedVideoData rewardedVideoData)
    {
    }

    private void onRewardedVideoClosedEvent(string adUnitId)
    {
        // If a shown event came first, "RewardedVideoFinished" is set and RewardedVideoChecker
        // pays the reward and resets "RewardedShown" to "no". If not, "RewardedNotShown" is set
        // and the checker opens its not-available dialog.
        if (PlayerPrefs.GetString("RewardedShown", "no") == "yes")
        {
            PlayerPrefs.SetString("RewardedVideoFinished", "yes");
        }else
        {

            PlayerPrefs.SetString("RewardedNotShown", "yes");
        }
        // The unit is cleared and requested again whichever branch ran.
        adsManager.rewardedAdDismissed(adUnitId);
        MoPub.requestRewardedVideo(adUnitId, AdsManager.Instance.mediationSettings, "rewarded, video, mopub", 37.7833, 122.4167, "customer101");
    }

    private void onRewardedVideoLeavingApplicationEvent(string adUnitId)
    {
    }
}
