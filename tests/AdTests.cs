/*
 * Drives the ad component's coroutines by stepping the engine frame by frame. Each test calls Load
 * to build the info object and the ad object, starts a coroutine, then checks the ads window, the
 * reward counter, the labels and whether the next ad is loaded. The tests cover a rewarded video,
 * a failed load with a retry, an interstitial that pauses the game, and a banner that is reused.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdTests : GameTest
{
    private Info info;
    private AdMob ads;
    private int paid;

    /// <summary>
    /// Sets every field the ad component reads before activating it, so they are in place when it
    /// wakes. The houshu callback only increments paid, so paid counts how often the reward was
    /// given.
    /// </summary>
    private void Load()
    {
        info = new GameObject("Info").AddComponent<Info>();
        info.adsWindow = new GameObject("AdsWindow");
        info.adsWindow.SetActive(false);
        GameObject obj = Make("AdMob");
        ads = obj.AddComponent<AdMob>();
        ads.timeoutButton = new GameObject("TimeoutButton");
        ads.nowloading = obj.AddComponent<Text>();
        ads.buttonText = new GameObject("Label").AddComponent<Text>();
        ads.houshu = () => paid++;
        obj.SetActive(true);
    }

    [Fact]
    public void RewardedVideoShowsOnceLoadedAndPaysOnce()
    {
        Load();
        // StartCoroutine runs the coroutine to its first yield at once, which is why the window is
        // already open on the next line.
        ads.StartCoroutine(ads.LoadedWaitReward(0));
        Assert.True(info.adsWindow.activeSelf);
        Run(Frame);
        Assert.Equal(1, paid);
        Assert.False(info.adsWindow.activeSelf);
        Assert.Equal("閉じる", ads.buttonText.text);
        Assert.Equal("広告を読み込んでいます… 0秒", ads.nowloading.text);
        // The next video loads once this one closes.
        Run(Frame);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
    }

    [Fact]
    public void FailedLoadWaitsUntilTimeoutWithoutRewardAndRetriesThreeSecondsLater()
    {
        // With the flag at 0 the load fails. Setting it to 1 later lets the retry succeed.
        DataBase.baseAdsFlag = 0;
        Load();
        ads.StartCoroutine(ads.LoadedWaitReward(1));
        // The timeline for the retry: 1.1 s here, one frame after the timeout, then 1.75 s is
        // about 2.87 s with no ad loaded. The further 0.2 s reaches about 3.07 s, by which point
        // the reload has happened.
        Run(1.1f);
        Assert.True(info.adsWindow.activeSelf && ads.timeoutButton.activeSelf);
        Assert.EndsWith("1秒", ads.nowloading.text);

        ads.OnTimeOut();
        Run(Frame);
        Assert.False(info.adsWindow.activeSelf);
        Assert.Equal(0, paid);

        DataBase.baseAdsFlag = 1;
        Run(1.75f);
        Assert.False(RewardBasedVideoAd.Instance.IsLoaded());
        Run(0.2f);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
    }

    [Fact]
    public void InterstitialHoldsThePauseWhileItWaitsThenShows()
    {
        Load();
        int closed = 0;
        // Private with no target reads a static field, so the interstitial and banner are held
        // statically on AdMob.
        Private<InterstitialAd>(typeof(AdMob), "interstitial").OnAdClosed += (sender, args) => closed++;
        ads.StartCoroutine(ads.DisplayInterstitial(0));
        Assert.True(info.IsWait && info.adsWindow.activeSelf);
        Assert.Equal(0, Time.timeScale);

        Run(Frame);
        Assert.Equal(1, closed);
        Assert.False(info.IsWait || info.adsWindow.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // The closed ad is destroyed; the next one loads in its place and shows too.
        ads.StartCoroutine(ads.DisplayInterstitial(0));
        Run(Frame);
        Assert.False(info.IsWait || info.adsWindow.activeSelf);
    }

    [Fact]
    public void BannerIsMadeOnceThenShownAndHidden()
    {
        Load();
        ads.StartCoroutine(ads.RequestBanner());
        Run(Frame);
        BannerView banner = Private<BannerView>(typeof(AdMob), "bannerView");
        Assert.True(banner.IsLoaded() && banner.IsShown);
        ads.HideBanner();
        Assert.False(banner.IsShown);
        ads.StartCoroutine(ads.RequestBanner());
        Assert.Same(banner, Private<BannerView>(typeof(AdMob), "bannerView"));
        Assert.True(banner.IsShown);
    }
}
