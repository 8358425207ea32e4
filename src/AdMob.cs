/*
 * Loads and shows AdMob ads: one banner, two interstitial units and two rewarded video slots,
 * where a type of 0 picks the first unit and any other value picks the second. The ad objects,
 * flags and retry countdowns are static, so every instance shares them, and Awake initializes the
 * SDK and starts the first loads only once per process. The show methods are coroutines. Each
 * opens a loading window and waits until the ad is loaded or the timeout button is pressed, then
 * shows the ad. SDK callbacks set flags that track rewarded playback. A failed load starts a
 * three-second countdown, which Update runs down in unscaled time before reloading.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AdMob : MonoBehaviour
{
    /// <summary>
    /// Seconds of loading before the give-up button appears; at 0, any frame with a positive delta
    /// time shows the button on the first pass of either wait loop.
    /// </summary>
    private const float timeout = 0f;

    public AdPosition adPosition;
    public GameObject timeoutButton;
    public Text nowloading;
    public Text buttonText;

    private static InterstitialAd interstitial;
    private static InterstitialAd interstitial2;
    private static BannerView bannerView;
    private static RewardBasedVideoAd rewardBasedVideo;
    private static RewardBasedVideoAd rewardBasedVideo2;
    /// <summary>
    /// Set at the end of the first Awake, so later instances skip SDK initialization and the
    /// initial loads, yet still build their own request first.
    /// </summary>
    private static bool isLoaded;
    /// <summary>
    /// Reset when a video starts and set when the reward is granted, so once the video closes it
    /// tells whether houshu should run.
    /// </summary>
    private static bool isPlayRewardLook;
    /// <summary>
    /// True while a video is showing; OnAdClosed or OnAdFailedToLoad clears it, and that ends the
    /// wait returned by RequestRewardBasedVideo.
    /// </summary>
    private static bool isPlayReward;
    /// <summary>
    /// Built per instance in Awake before the isLoaded check, so every instance has one; all loads
    /// from this instance, including Update's retries, use it.
    /// </summary>
    private AdRequest request;

    /// <summary>
    /// Retry countdowns in seconds: a failure sets one to 3 only when it is not already running,
    /// and Update reloads the matching ad once it drops to zero or below.
    /// </summary>
    private static float failedCntInterstitial1;
    private static float failedCntInterstitial2;
    private static float failedCntReward1;
    private static float failedCntReward2;

    /// <summary>
    /// Invoked after a rewarded video closes with the reward granted; it must be assigned before
    /// LoadedWaitReward reaches that call, or the call throws.
    /// </summary>
    public Delegate houshu;

    private bool isTimeOut = false; 
    public delegate void Delegate();
    float timer = 0f;

    void Awake()
    {
        AdRequest.Builder requestBuilder = new AdRequest.Builder();
        requestBuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_1");
        requestBuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_2");
        requestBuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_3");
        requestBuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_4");
        request = requestBuilder.Build();

        if (isLoaded)
        {
            return;
        }
        {
            //MobileAdsのInitialize()で、一回目に呼んだものが有効。一連の処理いっかい
            string appid = "ca-app-pub-3940256099942544~3347511713";
            // Flag 0 selects the IDs stored in DataBase; any other value keeps the built-in IDs,
            // here and in every other load method.
            if (DataBase.baseAdsFlag == 0)
            {
                appid = DataBase.baseAppID_and;
            }
            MobileAds.Initialize(appid);
        }

        {
            //動画広告コールバック
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            CreateRewardBasedVideo(rewardBasedVideo, 0);
        }
        {
            //動画広告コールバック2
            rewardBasedVideo2 = RewardBasedVideoAd.Instance;
            CreateRewardBasedVideo(rewardBasedVideo2, 1);
        }

        {
            string adid = "ca-app-pub-3940256099942544/1033173712";
            if (DataBase.baseAdsFlag == 0)
            {
                adid = DataBase.baseAdsInterstitial1;
            }
            //初回ロード
            RequestInterstitial(NewInterstitial(0, adid));
        }
        {
            string adid = "ca-app-pub-3940256099942544/1033173712";
            if (DataBase.baseAdsFlag == 0)
            {
                adid = DataBase.baseAdsInterstitial2;
            }
            //初回ロード
            RequestInterstitial(NewInterstitial(1, adid));
        }
        isLoaded = true;
    }

    void CreateRewardBasedVideo(RewardBasedVideoAd rewardBasedVideo, int type)
    {
        rewardBasedVideo.OnAdStarted += (sender, args) =>
        {
            //視聴を開始
            isPlayRewardLook = false;
        };
        // Clearing isPlayReward on failure also ends any RequestRewardBasedVideo wait in progress.
        rewardBasedVideo.OnAdFailedToLoad += (sender, args) =>
        {
            Debug.Log("err!" + args.Message);
            Debug.Log("3秒後動画広告再読み込み");
            if (type == 0)
            {
                if (failedCntReward1 <= 0f)
                {
                    failedCntReward1 = 3f;
                }
            }
            else
            {
                if (failedCntReward2 <= 0f)
                {
                    failedCntReward2 = 3f;
                }
            }

            isPlayReward = false;
        };
        // Closing reloads the same slot right away, so the next show has an ad to use.
        rewardBasedVideo.OnAdClosed += (sender, args) =>
        {
            RequestRewardLoadAd(rewardBasedVideo, type);
            isPlayReward = false;
            //キー初期化
            Key2.InitKey();
        };
        rewardBasedVideo.OnAdRewarded += (sender, args) =>
        {
            isPlayRewardLook = true;
        };

        //初回ロード
        RequestRewardLoadAd(rewardBasedVideo, type);
    }

    void CreateInterstitial(InterstitialAd interstitial, int type, string adid)
    {
        // A destroyed InterstitialAd cannot load again, so closing or failing puts a new one for
        // the same unit in its field; after a failure Update loads it three seconds later.
        interstitial.OnAdClosed += (sender, args) =>
        {
            interstitial.Destroy();

            RequestInterstitial(NewInterstitial(type, adid));
            Key2.InitKey();
        };
        interstitial.OnAdFailedToLoad += (sender, args) =>
        {
            interstitial.Destroy();
            // The replacement is not loaded here; Update loads whatever the field holds when the
            // countdown ends, so even a countdown that was already running loads this newest
            // object.
            NewInterstitial(type, adid);

            if (type == 0)
            {
                if (failedCntInterstitial1 <= 0f)
                {
                    failedCntInterstitial1 = 3f;
                }
            }
            else
            {
                if (failedCntInterstitial2 <= 0f)
                {
                    failedCntInterstitial2 = 3f;
                }
            }
        };

    }

    /// <summary>
    /// Replaces the static field for the type (0 is the first, any other value the second) with a
    /// new, unloaded ad for adid, and attaches the close and failure handlers before returning it.
    /// </summary>
    InterstitialAd NewInterstitial(int type, string adid)
    {
        InterstitialAd next = new InterstitialAd(adid);
        if (type == 0)
        {
            interstitial = next;
        }
        else
        {
            interstitial2 = next;
        }
        CreateInterstitial(next, type, adid);
        return next;
    }

    /// <summary>
    /// Shows the loading window and waits frame by frame until the chosen video is loaded or
    /// OnTimeOut is called after the button appears. It then hides the window, tries to show the
    /// video and waits for the video to end.
    /// </summary>
    public IEnumerator LoadedWaitReward(int type)
    {
        RewardBasedVideoAd rewardBasedVideo0;
        if (type == 0)
        {
            rewardBasedVideo0 = rewardBasedVideo;
        }
        else
        {
            rewardBasedVideo0 = rewardBasedVideo2;
        }

        Info.main.adsWindow.SetActive(true);

        //start timeout counter
        timeoutButton.SetActive(false);
        bool isButton = false;
        isTimeOut = false;
        float timeoutCnt = 0f;
        while (true)
        {
            // Unscaled time keeps the counter moving while Time.timeScale is zero.
            timeoutCnt += Time.unscaledDeltaTime;
            if (timeoutCnt > timeout)
            {
                if (!isButton)
                {
                    timeoutButton.SetActive(true);
                    isButton = true;
                }
                if (isTimeOut)
                {
                    break;
                }
            }

            buttonText.text = DataBase.dataText[1401].text.GetText();
            // The seconds are truncated, so after 2.7 s the [timer] placeholder becomes "2".
            nowloading.text = DataBase.dataText[1400].text.GetText().Replace("[timer]", "" + (int)timeoutCnt);
            if (rewardBasedVideo0.IsLoaded())
            {
                break;
            }

            yield return null;
        }

        Info.main.adsWindow.SetActive(false);
        yield return RequestRewardBasedVideo(rewardBasedVideo0);
        // If the wait ended by timeout with nothing loaded, RequestRewardBasedVideo has cleared
        // isPlayRewardLook, so houshu is skipped.
        if (isPlayRewardLook)
        {
            houshu();
        }
    }

    /// <summary>
    /// Sets isPlayReward before Show so the returned WaitWhile holds until a close or failure
    /// callback clears it; when nothing is loaded, both flags are cleared and the wait ends at
    /// once.
    /// </summary>
    public CustomYieldInstruction RequestRewardBasedVideo(RewardBasedVideoAd rewardBasedVideo)
    {
        isPlayReward = true;
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            isPlayReward = false;
            isPlayRewardLook = false;
        }
        return new WaitWhile(() => isPlayReward);
    }

    /// <summary>
    /// The unit ID depends on both the flag and the type, and the load uses this instance's
    /// request.
    /// </summary>
    void RequestRewardLoadAd(RewardBasedVideoAd rewardBasedVideo,int type)
    {
        //テスト広告ID
        string adid = "ca-app-pub-3940256099942544/5224354917"; //ユニティちゃん動画広告テストID

        //商用ID
        if (DataBase.baseAdsFlag == 0)
        {
            if (type == 0)
            {
                adid = DataBase.baseAdsReward1;
            }
            else
            {
                adid = DataBase.baseAdsReward2;
            }
        }

        rewardBasedVideo.LoadAd(request, adid);
    }

    void OnGUI()
    {
        if (DataBase.baseDebugOther == 0)
        {
        }
    }

    /// <summary>
    /// Each of the four countdowns runs on its own, and its reload fires on the single frame where
    /// it crosses from above zero to zero or below; reading the static fields means the reload
    /// targets the newest ad object.
    /// </summary>
    private void Update()
    {

        if (failedCntReward1 > 0f)
        {
            failedCntReward1 -= Time.unscaledDeltaTime;
            if (failedCntReward1 <= 0f)
            {
                RequestRewardLoadAd(rewardBasedVideo, 0);
            }
        }
        if (failedCntReward2 > 0f)
        {
            failedCntReward2 -= Time.unscaledDeltaTime;
            if (failedCntReward2 <= 0f)
            {
                RequestRewardLoadAd(rewardBasedVideo2, 1);
            }
        }
        if (failedCntInterstitial1 > 0f)
        {
            failedCntInterstitial1 -= Time.unscaledDeltaTime;
            if (failedCntInterstitial1 <= 0f)
            {
                RequestInterstitial(interstitial);
            }
        }
        if (failedCntInterstitial2 > 0f)
        {
            failedCntInterstitial2 -= Time.unscaledDeltaTime;
            if (failedCntInterstitial2 <= 0f)
            {
                RequestInterstitial(interstitial2);
            }
        }
    }

    /// <summary>
    /// Creates and loads the banner on the first call and only shows it on later calls; the
    /// coroutine finishes without waiting a frame.
    /// </summary>
    public IEnumerator RequestBanner()
    {
        print("RequestBanner");

        if (bannerView == null)
        {
            // 通常画面用広告ユニットを作成する。
            string adid = "ca-app-pub-3940256099942544/6300978111"; //ユニティちゃんバナーテストID
            if (DataBase.baseAdsFlag == 0)
            {
                adid = DataBase.baseAdsBanner;
            }
            bannerView = new BannerView(adid, AdSize.Banner, adPosition);

            // A banner that fails to load is reloaded at once, without the countdown the other ads
            // use.
            bannerView.OnAdFailedToLoad += (sender, args) =>
            {
                bannerView.LoadAd(request);
            };

            // 広告を読み込む。
            bannerView.LoadAd(request);
        }
        else
        {
            // 広告を表示する。
            bannerView.Show();
        }

        timer = 1f;
        yield break;
    }

    /// <summary>
    /// Uses the request built in this instance's Awake, so it needs an instance whose Awake has
    /// run.
    /// </summary>
    public void RequestInterstitial(InterstitialAd interstitial)
    {
        print("RequestInterstitial");

        print("RequestInterstitial LoadAd");
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Both wait loops poll this flag, but only once timeoutCnt exceeds timeout, and each wait
    /// resets it at its start.
    /// </summary>
    public void OnTimeOut()
    {
        isTimeOut=true;
    }

    public IEnumerator DisplayInterstitial(int type)
    {
        InterstitialAd interstitial0;
        if (type == 0)
        {
            interstitial0 = interstitial;
        }
        else
        {
            interstitial0 = interstitial2;
        }

        // IsWait stays true while the loading window is up and is cleared on both ways out of the
        // loop.
        Info.main.IsWait = true;
        Info.main.adsWindow.SetActive(true);

        //start timeout counter
        timeoutButton.SetActive(false);
        bool isButton = false;
        isTimeOut = false;
        float timeoutCnt = 0f;
        while (true)
        {
            timeoutCnt += Time.unscaledDeltaTime;
            if (timeoutCnt > timeout)
            {
                if (!isButton)
                {
                    timeoutButton.SetActive(true);
                    isButton = true;
                }
                if (isTimeOut)
                {
                    break;
                }
            }

            buttonText.text = DataBase.dataText[1401].text.GetText();
            nowloading.text = DataBase.dataText[1400].text.GetText().Replace("[timer]", "" + (int)timeoutCnt);
            if (interstitial0.IsLoaded())
            {
                break;
            }

            yield return null;
        }
        Info.main.adsWindow.SetActive(false);
        Info.main.IsWait = false;

        // Check the loaded status of the interstitial ad instance
        // before calling the Show() method.
        if (interstitial0.IsLoaded())
        {
            interstitial0.Show();
        }
        else
        {
            Debug.Log("Interstitial is not ready yet.");
        }
    }

    /// <summary>
    /// Does nothing until RequestBanner has created the banner.
    /// </summary>
    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
            timer = 0f;
        }
    }

}
