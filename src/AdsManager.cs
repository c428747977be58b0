/*
 * Keeps the Inspector-set ad unit ids for banners, interstitials and rewarded videos, plus a
 * loaded flag for each interstitial and rewarded unit. Start publishes the component as Instance
 * and keeps it alive across scenes. It then loads the plugins, requests every interstitial and
 * rewarded unit, resets the stored interstitial position and loads the Home scene.
 * AdsManagerEventListener flips the loaded flags through the four small callback methods as SDK
 * events arrive. The show methods walk through the units using a position saved in PlayerPrefs,
 * wrapping to the first unit after the last, while every banner method targets the one unit picked
 * by the saved "Banner_id".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class AdsManager : MonoBehaviour {

	[SerializeField]
	public string[] banner_adunit_array;
	[SerializeField]
	public string[] interstatial_adunit_array;
	[SerializeField]
	public string[] rewarded_adunit_array;
		[HideInInspector]
	public List<MoPubMediationSetting> mediationSettings;
 /// <summary>
 /// The last valid index of each unit array (length minus one); banner_id indexes
 /// banner_adunit_array.
 /// </summary>
 int last_interstatial_id, last_rewarded_id, banner_id;
    /// <summary>
    /// Rewards reported for each ad unit id; loadAvailableRewards replaces the entry for a unit
    /// each time that unit loads.
    /// </summary>
    private Dictionary<string, List<MoPubManager.MoPubReward>> _adUnitToRewardsMapping = new Dictionary<string, List<MoPubManager.MoPubReward>>();
    /// <summary>
    /// Keyed by ad unit id. Reads in the show methods only use ids taken from the arrays, so every
    /// key they read was added in initMopubAdUnits. Setting a flag for any other id adds a new
    /// entry rather than failing.
    /// </summary>
    Dictionary<string, bool> interstatialLoaded=new Dictionary<string, bool>();
    Dictionary<string, bool> rewardedLoaded=new Dictionary<string, bool>();

    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run; the other classes
    /// reach the manager through it.
    /// </summary>
    public static AdsManager Instance { get; set; }

    // Use this for initialization
    void Start ()
	{
		Instance = this;
		// Keeps this object through the LoadScene call below and every later scene change, so
		// Instance stays valid.
		DontDestroyOnLoad (gameObject);
		  
		initMopubAdUnits();
		// Each launch restarts the interstitial rotation at the first unit.
		PlayerPrefs.SetInt("Interstatial_id",0);
		SceneManager.LoadScene("Home");
	}

	public void initMopubAdUnits()
	{
        {

            last_interstatial_id = interstatial_adunit_array.Length - 1;
            last_rewarded_id = rewarded_adunit_array.Length - 1;

            // Read once here, defaulting to 0 when nothing is stored, and used by all four banner
            // methods.
            banner_id = PlayerPrefs.GetInt("Banner_id",0);
            // Each id may appear only once in its array, and this method may run only once per
            // instance, because Dictionary.Add throws on a key already present.
            foreach (string adUnitID in interstatial_adunit_array)
            {

                interstatialLoaded.Add(adUnitID, false);
            }
            foreach (string adUnitID in rewarded_adunit_array)
            {
                rewardedLoaded.Add(adUnitID, false);
            }
            MoPub.loadBannerPluginsForAdUnits(banner_adunit_array);
            MoPub.loadInterstitialPluginsForAdUnits(interstatial_adunit_array);
            MoPub.loadRewardedVideoPluginsForAdUnits(rewarded_adunit_array);
            // The rewarded SDK is only initialized when at least one rewarded unit is configured.
            if (!IsAdUnitArrayNullOrEmpty(rewarded_adunit_array))
            {
                MoPub.initializeRewardedVideo();
            }
            // This must be set before requestRewardedVideo runs, since every rewarded request,
            // including the listener's re-requests, passes this list.
            mediationSettings = GetMediationSettings();
            requestInterstatials();
            requestRewardedVideo();
        }
    }
    /// <summary>
    /// Called by the listener when a unit finishes loading; showInterstatial reads this flag to
    /// decide between showing and requesting again.
    /// </summary>
    public void interstatialAdLoaded(string adUnit)
    {
        interstatialLoaded[adUnit] = true;
    }
    /// <summary>
    /// The listener calls this on shown, dismissed and expired events, each time followed by a new
    /// request for the same unit.
    /// </summary>
    public void interstatialAdDismissed(string adUnit)
    {

        interstatialLoaded[adUnit] = false;
    }
    public void rewardedAdLoaded(string adUnit)
    {
        rewardedLoaded[adUnit] = true;
    }
    public void rewardedAdDismissed(string adUnit)
    {
        rewardedLoaded[adUnit] = false;
    }
    /// <summary>
    /// Removing first means a null list leaves no entry at all instead of keeping the older
    /// rewards.
    /// </summary>
    public void loadAvailableRewards(string adUnitId, List<MoPubManager.MoPubReward> availableRewards)
    {
        // Wipe out previous available rewards.
        _adUnitToRewardsMapping.Remove(adUnitId);

        // Cache available rewards.
        if (availableRewards != null)
        {
            _adUnitToRewardsMapping[adUnitId] = availableRewards;
        }
    }

    private static bool IsAdUnitArrayNullOrEmpty(string[] adUnitArray)
    {
        return adUnitArray == null || adUnitArray.Length == 0;
    }
    public void showBottomBanner()
    {
		string adUnitId;
		// With no banner units the empty string is passed to the SDK; otherwise the saved index
		// picks the unit, for example banner_id 1 selects the second id.
		if (banner_adunit_array.Length == 0) {
			adUnitId = string.Empty;
		} else {
			 adUnitId = banner_adunit_array [banner_id];
		}

		// The banner is created at the bottom position before being shown.
		MoPub.createBanner (adUnitId, MoPubAdPosition.BottomCenter);
		MoPub.showBanner (adUnitId, true);
    }
    public void showTopBanner()
    {
		string adUnitId;
		if (banner_adunit_array.Length == 0) {
			adUnitId = string.Empty;
		} else {
			adUnitId = banner_adunit_array [banner_id];
		}
		MoPub.createBanner (adUnitId, MoPubAdPosition.TopCenter);
		MoPub.showBanner (adUnitId, true);
    }
    public void hideBanner()
    {
		string adUnitId;
		if (banner_adunit_array.Length == 0) {
			adUnitId = string.Empty;
		} else {
			adUnitId = banner_adunit_array [banner_id];
		}

		// Hides by passing false to showBanner; destroyBanner below is the method that calls
		// MoPub.destroyBanner.
		MoPub.showBanner (adUnitId, false);
    }
    public void destroyBanner()
    {
		string adUnitId;
		if (banner_adunit_array.Length == 0) {
			adUnitId = string.Empty;
		} else {
			adUnitId = banner_adunit_array [banner_id];
		}

		MoPub.destroyBanner (adUnitId);
    }
    /// <summary>
    /// Shows the current unit only when its loaded flag is set; an unloaded unit (its load may have
    /// failed) is requested again. The stored index advances either way, so the other units still show.
    /// </summary>
    public void showInterstatial()
    {
        // The position persists in PlayerPrefs, so the rotation carries on across scenes within
        // one launch.
        int adunit_id = PlayerPrefs.GetInt("Interstatial_id", 0);
        Debug.Log("show ads");
        var adUnitId = interstatial_adunit_array[adunit_id];
        if (interstatialLoaded[adUnitId])
        {

            MoPub.showInterstitialAd(adUnitId);
        }
        else
        {
            MoPub.requestInterstitialAd(adUnitId, string.Empty);
        }
        // Wraps after the last unit: with three units, last_interstatial_id is 2 and successive
        // calls use 0, 1, 2, 0. With one unit the value stays 0.
        if (adunit_id >= last_interstatial_id)
        {
            PlayerPrefs.SetInt("Interstatial_id", 0);
        }
        else
        {
            PlayerPrefs.SetInt("Interstatial_id", adunit_id + 1);
        }

    }

    private void requestInterstatials()
    {
        // Requests every interstitial unit once at start-up, passing an empty string as the second
        // argument.
        foreach (var adUnitId in interstatial_adunit_array)
        {
            // Request a new interstitial.
            MoPub.requestInterstitialAd(adUnitId, string.Empty);
        }
    }

    private void requestRewardedVideo()
    {
        foreach (var adUnitId in rewarded_adunit_array)
        {
            // Uses the same arguments as the retry in showRewardedVideo and the listener's
            // re-requests.
            MoPub.requestRewardedVideo(adUnitId, mediationSettings, "rewarded, video, mopub", 37.7833, 122.4167, "customer101");
        }
    }
    public void showRewardedVideo()
    {
        // Same rotation as showInterstatial, but stored under "Rewarded_id" and wrapped at
        // last_rewarded_id. For example, with two units calls go 0, 1, 0.
        int adunit_id = PlayerPrefs.GetInt("Rewarded_id", 0);

        var adUnitId = rewarded_adunit_array[adunit_id];
        if (rewardedLoaded[adUnitId])
        {
            MoPub.showRewardedVideo(adUnitId);
        }
        else
        {
            MoPub.requestRewardedVideo(adUnitId, mediationSettings, "rewarded, video, mopub", 37.7833, 122.4167, "customer101");
        }
        if (adunit_id >= last_rewarded_id)
        {
            PlayerPrefs.SetInt("Rewarded_id", 0);
        }
        else
        {
            PlayerPrefs.SetInt("Rewarded_id", adunit_id + 1);
        }
    }
    /// <summary>
    /// Returns a new, empty list on each call.
    /// </summary>
    private List<MoPubMediationSetting> GetMediationSettings()
    {
        return new List<MoPubMediationSetting>();
    }

	public void showAdOnMainMenuPlayButton(int i)
	{
		// The count defaults to 1 and is stored already incremented, so the test uses the value
		// from before this click.
		int click_count= PlayerPrefs.GetInt("play_click_count",1);
		PlayerPrefs.SetInt("play_click_count",click_count+1);
		// With i = 3, clicks with counts 1, 2, 3 show an ad only on the third click. An i of 0
		// throws DivideByZeroException.
		if (click_count%i==0)
		{
			showInterstatial();
		}
	}
	public void showAdOnVehicleSelectionPlayButton(int i)
	{
		// This counter is separate from the one above and starts at 0. Since 0 % i is 0, the first
		// click shows an ad, and with i = 3 so do the 4th and 7th.
		int click_count= PlayerPrefs.GetInt("play_click_count1",0);
		PlayerPrefs.SetInt("play_click_count1",click_count+1);
		if (click_count%i==0)
		{
			showInterstatial();
		}
	}

}
