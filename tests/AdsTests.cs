/*
 * Drives AdsManager from a booted Home scene and checks the lines written to Engine.Log, the saved
 * PlayerPrefs and which objects are shown. Setting MoPub.Fills to false makes ad requests go
 * unfilled, so failed loads can be forced and then cleared. Interstitials counts the interstitial
 * lines in the log, and the click-counter test reads that count.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class AdsTests
{
    [Fact]
    public void StartUpRequestsTheAdsResetsTheRotationAndLoadsHome()
    {
        // The rotation index is saved as 2 before start-up, and start-up must reset it to 0, so
        // the first unit shown is interstitial-1 and not the third.
        Boot(("Interstatial_id", 2));
        Assert.Equal("Home", Engine.Scene);
        Assert.True(Shown("AdsManager"));
        Assert.Equal(0, PlayerPrefs.GetInt("Interstatial_id"));
        AdsManager.Instance.showInterstatial();
        Assert.Contains("interstitial interstitial-1 shown", Engine.Log);
    }

    [Fact]
    public void InterstitialsRotateAndWrapAfterTheLast()
    {
        Boot();
        // Four calls over three units, so the fourth call wraps back to interstitial-1.
        for (int i = 0; i < 4; i++) AdsManager.Instance.showInterstatial();
        Assert.Equal(new[] { "interstitial interstitial-1 shown", "interstitial interstitial-2 shown",
            "interstitial interstitial-3 shown", "interstitial interstitial-1 shown" }, Engine.Log.FindAll(l => l.StartsWith("interstitial")));
    }

    [Fact]
    public void AUnitThatFailedToLoadIsRequestedAgainWhileTheOthersShow()
    {
        Boot();
        MoPub.Fills = false;
        AdsManager.Instance.showInterstatial();
        AdsManager.Instance.showRewardedVideo();
        MoPub.Fills = true;
        for (int i = 0; i < 4; i++) AdsManager.Instance.showInterstatial();
        // l[^7] is the unit digit because " shown" is six characters: in "interstitial
        // interstitial-2 shown" it reads '2'. After the unfilled round, the four shows run 1, 2, 3
        // and then 2.
        Assert.Equal(new[] { 1, 2, 3, 2 }, Engine.Log.FindAll(l => l.StartsWith("interstitial")).Select(l => l[^7] - '0'));
        for (int i = 0; i < 3; i++) AdsManager.Instance.showRewardedVideo();
        // Of the three rewarded calls made after filling resumes, only two log a shown video.
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("rewarded video") && l.EndsWith("shown")));
    }

    [Fact]
    public void ClickCountersShowEveryNthClickTheMenuFromOneTheVehicleFromZero()
    {
        Boot();
        // With n = 3, the main-menu counter shows nothing on the first two calls and shows on the
        // third. The vehicle counter already shows on its first call and not on its second.
        AdsManager.Instance.showAdOnMainMenuPlayButton(3);
        AdsManager.Instance.showAdOnMainMenuPlayButton(3);
        Assert.Equal(0, Interstitials);
        AdsManager.Instance.showAdOnMainMenuPlayButton(3);
        Assert.Equal(1, Interstitials);
        AdsManager.Instance.showAdOnVehicleSelectionPlayButton(3);
        Assert.Equal(2, Interstitials);
        AdsManager.Instance.showAdOnVehicleSelectionPlayButton(3);
        Assert.Equal(2, Interstitials);
    }

    [Fact]
    public void BannersUseTheSavedUnitOrAnEmptyId()
    {
        Boot();
        AdsManager.Instance.showBottomBanner();
        AdsManager.Instance.showTopBanner();
        AdsManager.Instance.hideBanner();
        // With an empty unit array, destroyBanner logs an empty id, which gives the two spaces in
        // "banner  destroyed".
        AdsManager.Instance.banner_adunit_array = new string[0];
        AdsManager.Instance.destroyBanner();
        Assert.Equal(new[] { "banner banner-1 created at BottomCenter", "banner banner-1 shown", "banner banner-1 created at TopCenter",
            "banner banner-1 shown", "banner banner-1 hidden", "banner  destroyed" }, Engine.Log.FindAll(l => l.StartsWith("banner")));
    }

    [Fact]
    public void AFinishedRewardedVideoGrantsItsCoinsOnceAndHidesTheButton()
    {
        Boot();
        Click<MainMenu>(menu => menu.Store());
        Assert.True(Shown("GetMoreCoins"));
        AdsManager.Instance.showRewardedVideo();
        Frames();
        Frames();
        Assert.Equal(600, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("600", Text("CoinsText"));
        Assert.False(Shown("GetMoreCoins"));
        Assert.Contains("rewarded video rewarded-1 shown", Engine.Log);
    }

    [Fact]
    public void ARewardedVideoClosedUnseenOpensNotAvailableAndGrantsNothing()
    {
        Boot();
        Click<MainMenu>(menu => menu.Store());
        MoPub.Fills = false;
        AdsManager.Instance.showRewardedVideo();
        Frames();
        Assert.True(Shown("RewardedNotAvailable"));
        // Passing 100 as the default means this passes only if Coin was never saved, so no reward
        // was written.
        Assert.Equal(100, PlayerPrefs.GetInt("Coin", 100));
        Click<RewardedVideoChecker>(checker => checker.onOk());
        Assert.False(Shown("RewardedNotAvailable"));
    }

    [Fact]
    public void ADisabledListenerLeavesNoHandlerSubscribed()
    {
        Boot();
        // Disabling the listener must unsubscribe its handlers and leave the MoPubManager events
        // null.
        Get<AdsManagerEventListener>("AdsManager").enabled = false;
        Assert.Null(MoPubManager.onInterstitialLoadedEvent);
        Assert.Null(MoPubManager.onRewardedVideoClickedEvent);
    }
}
