/*
 * Loads and shows rewarded video and interstitial ads through the Google Mobile Ads plugin,
 * picking app and unit IDs by the app state's target Android store. Start initializes the SDK,
 * requests the first rewarded video and attaches the event handlers. The handlers only set flags
 * or request another ad, and Update acts on those flags each frame. A failed load schedules a
 * retry after requestTimeOutInSec, and a reward is granted to whichever pop-up is open, then
 * followed by a new request. RequestInterstitial creates interstitials on demand and
 * ShowInterstitial displays them.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// With ExecuteInEditMode, Start also runs in the editor outside play mode, so initialization and
/// the first request happen there as well.
/// </summary>
[ExecuteInEditMode]
public class AD : Singleton<AD> {
    [SerializeField]
    private string amazonAdAppId;
    [SerializeField]
    private string amazonAdUnitId;
    [SerializeField]
    private string amazonInterstitialUnitId;
    [SerializeField]
    private string googlePlayAdAppId;
    [SerializeField]
    private string googlePlayAdUnitId;
    [SerializeField]
    private string googleInterstitialUnitId;
    [SerializeField]
    private string iosAdAppId;
    [SerializeField]
    private string iosAdUnitId;
    [SerializeField]
    private string iosInterstitialUnitId;
    /// <summary>
    /// Rewarded-video object taken from RewardBasedVideoAd.Instance in Start; every rewarded
    /// request, show and handler in this class goes through it.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Null until RequestInterstitial first runs, and replaced by a new object on each later call.
    /// </summary>
    private InterstitialAd interstitial;
    /// <summary>
    /// Delay in seconds before retrying a failed rewarded load; with 15, a failure seen at 100 s
    /// reloads at about 115 s.
    /// </summary>
    [SerializeField]
    private float requestTimeOutInSec = 15f;
    private float lastRequestTime;
    private bool adIsRequested;
    /// <summary>
    /// Built once by RequestRewardBasedVideo and reused for every later rewarded load.
    /// </summary>
    private AdRequest request;
    /// <summary>
    /// Set by HandleOnAdRewarded and cleared by Update once the reward has been granted.
    /// </summary>
    private bool reward;
    /// <summary>
    /// Set by HandleOnAdFailedToLoad; Update clears it and schedules a delayed retry.
    /// </summary>
    private bool videoFailedToLoad;

    public string AmazonAdAppId {
        get {
            return amazonAdAppId;
        }

        set {
            amazonAdAppId = value;
        }
    }

    public string AmazonAdUnitId {
        get {
            return amazonAdUnitId;
        }

        set {
            amazonAdUnitId = value;
        }
    }

    public string AmazonInterstitialUnitId {
        get {
            return amazonInterstitialUnitId;
        }

        set {
            amazonInterstitialUnitId = value;
        }
    }

    public string GooglePlayAdAppId {
        get {
            return googlePlayAdAppId;
        }

        set {
            googlePlayAdAppId = value;
        }
    }

    public string GooglePlayAdUnitId {
        get {
            return googlePlayAdUnitId;
        }

        set {
            googlePlayAdUnitId = value;
        }
    }

    public string GoogleInterstitialUnitId {
        get {
            return googleInterstitialUnitId;
        }

        set {
            googleInterstitialUnitId = value;
        }
    }

    public string IosAdAppId {
        get {
            return iosAdAppId;
        }

        set {
            iosAdAppId = value;
        }
    }

    public string IosAdUnitId {
        get {
            return iosAdUnitId;
        }

        set {
            iosAdUnitId = value;
        }
    }

    public string IosInterstitialUnitId {
        get {
            return iosInterstitialUnitId;
        }

        set {
            iosInterstitialUnitId = value;
        }
    }

    /// <summary>
    /// Initialize runs before the first load request, and the handlers are attached after that
    /// request is issued.
    /// </summary>
    private void Start() {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        Initialize();
        RequestRewardBasedVideo();
        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleOnAdOpening;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleOnAdStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleOnAdRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        
    }

    private void Update() {
        // Clearing the flag first means one failure schedules one Invoke, which calls
        // RequestRewardBasedVideo by name after requestTimeOutInSec seconds.
        if (videoFailedToLoad) {
            videoFailedToLoad = false;
            Invoke("RequestRewardBasedVideo", requestTimeOutInSec);
        }
        if (reward) {
            reward = false;
            Debug.Log("REWARD!");
            // The reward goes to the pop-up AppState records as open; for any other pop-up value
            // nothing is unlocked, but a new video is still requested below.
            switch (Singleton<AppManager>.Inst.AppState.CurrentPopUp) {
                case AppStateConfig.PopUp.UnlockPalette:
                    // The palette cooldown end is stored both in player prefs and on AppManager;
                    // with a 3600 s timeout and a reward at 12:00 UTC, both become 13:00 UTC.
                    Singleton<PlayerPrefsManager>.Inst.SaveTime
                            ("UnlockPalette", DateTime.UtcNow.AddSeconds(Singleton<AppManager>.Inst.AppState.PaletteUnlockRewardTimeoutInSec));
                    Singleton<AppManager>.Inst.PaletteUnlockTime = DateTime.UtcNow.AddSeconds(Singleton<AppManager>.Inst.AppState.PaletteUnlockRewardTimeoutInSec);
                    Singleton<PalettesScreenController>.Inst.UnlockCurrentPalette();
                    Singleton<PalettePopUpController>.Inst.Hide();
                    AnalyticsWrapper.CustomEvent("ad_complete", new Dictionary<string, object> { { "unlocked_palette", Singleton<AppManager>.Inst.AppState.CurrentPage.Name } });
                    break;
                case AppStateConfig.PopUp.DailyFree:
                    Singleton<DailyFreePopUpController>.Inst.UnlockImage();
                    Singleton<DailyFreePopUpController>.Inst.OpenDailyFreeCategory();
                    break;
                case AppStateConfig.PopUp.UnlockImage:
                    // Unlocks the current page's image and starts the image cooldown from
                    // RewardTimeoutInSec; UnlockArtboardPopUpController's countdown reads it back
                    // through AppManager.UnlockTime.
                    Singleton<PlayerPrefsManager>.Inst.UnlockImage(Singleton<AppManager>.Inst.AppState.CurrentPage.Name);
                    Singleton<PlayerPrefsManager>.Inst.SaveTime
                            ("UnlockImage", DateTime.UtcNow.AddSeconds(Singleton<AppManager>.Inst.AppState.RewardTimeoutInSec));
                    Singleton<AppManager>.Inst.UnlockTime = DateTime.UtcNow.AddSeconds(Singleton<AppManager>.Inst.AppState.RewardTimeoutInSec);
                    Singleton<UnlockArtboardPopUpController>.Inst.currentPageSelectButtonController.UpdateVipSign();
                    Singleton<UnlockArtboardPopUpController>.Inst.Hide();
                    AnalyticsWrapper.CustomEvent("ad_complete", new Dictionary<string, object> { { "unlocked_image", Singleton<AppManager>.Inst.AppState.CurrentPage.Name } });
                    break;
            }
            // Starts loading the next rewarded video so one can be ready for the next pop-up.
            RequestRewardBasedVideo();
        }
    }

    /// <summary>
    /// Shows only an already loaded video and logs ad_start just then; otherwise it starts a load
    /// and returns without showing, so callers have to try again later.
    /// </summary>
    public void ShowRewardedVideo() {
        if (rewardBasedVideo.IsLoaded()) {
            AnalyticsWrapper.CustomEvent("ad_start");
            rewardBasedVideo.Show();
        }
        else {
            RequestRewardBasedVideo();
            Debug.Log("Reward video not loaded yet!");
        }
    }

    /// <summary>
    /// Lets UI check readiness before calling ShowRewardedVideo.
    /// </summary>
    public bool IsVideoLoaded {
        get {
            return rewardBasedVideo.IsLoaded();
        }
    }

    /// <summary>
    /// Only Amazon Appstore and Google Play have cases; any other TargetAndroidStore value leaves
    /// appId as string.Empty when MobileAds.Initialize is called.
    /// </summary>
    private void Initialize() {
        string appId = string.Empty;
        switch (Singleton<AppManager>.Inst.AppState.TargetAndroidStore) {
            case UnityEngine.Purchasing.AndroidStore.AmazonAppStore:
                appId = AmazonAdAppId;
                break;
            case UnityEngine.Purchasing.AndroidStore.GooglePlay:
                appId = GooglePlayAdAppId;
                break;
        }
        Debug.Log("AdMobInitStarted");
        MobileAds.Initialize(appId);
    }

    /// <summary>
    /// Unit ID follows the same store selection as Initialize.
    /// </summary>
    public void RequestRewardBasedVideo() {
        string adUnitId = string.Empty;
        switch (Singleton<AppManager>.Inst.AppState.TargetAndroidStore) {
            case UnityEngine.Purchasing.AndroidStore.AmazonAppStore:
                adUnitId = AmazonAdUnitId;
                break;
            case UnityEngine.Purchasing.AndroidStore.GooglePlay:
                adUnitId = GooglePlayAdUnitId;
                break;
        }
        // The request is tagged for child-directed treatment and cached in the field, so later
        // loads reuse the same object.
        if (request == null) {
            request = new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();
        }
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    public void HandleOnAdLoaded(object sender, EventArgs args) {
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        Debug.Log("HandleOnAdFailedToLoad: " + args.Message);
        adIsRequested = true;
        // The retry is scheduled in Update, on the main thread.
        videoFailedToLoad = true;
    }

    public void HandleOnAdOpening(object sender, EventArgs args) {
    }

    public void HandleOnAdStarted(object sender, EventArgs args) {
    }

    /// <summary>
    /// Closing logs ad_skip and starts loading the next video, whether or not OnAdRewarded fired
    /// before it.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args) {
        AnalyticsWrapper.CustomEvent("ad_skip");
        adIsRequested = true;
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// Only sets the flag; the unlock itself runs in the next Update.
    /// </summary>
    public void HandleOnAdRewarded(object sender, EventArgs args) {
        reward = true;
    }

    /// <summary>
    /// Leaving the app through an ad click also starts a fresh load.
    /// </summary>
    public void HandleOnAdLeavingApplication(object sender, EventArgs args) {
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// Each call loads a new InterstitialAd for the store's unit ID with a freshly built request;
    /// the local request variable shadows the field, so the cached rewarded request is untouched.
    /// </summary>
    public void RequestInterstitial() {
        string adUnitId = "unused";
        switch (Singleton<AppManager>.Inst.AppState.TargetAndroidStore) {
            case UnityEngine.Purchasing.AndroidStore.AmazonAppStore:
                adUnitId = AmazonInterstitialUnitId;
                break;
            case UnityEngine.Purchasing.AndroidStore.GooglePlay:
                adUnitId = GoogleInterstitialUnitId;
                break;
        }
        if (interstitial != null) {
            interstitial.Destroy();
        }

        // Clean up interstitial ad before creating a new one.
        if (interstitial != null) {
            interstitial.Destroy();
        }

        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);

        // Create a child-directed ad request.
        AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// If RequestInterstitial has not run, interstitial is null and IsLoaded throws; the catch logs
    /// the message to Crashlytics and the Unity console instead of letting it propagate.
    /// </summary>
    public void ShowInterstitial() {
        try {
            if (interstitial.IsLoaded()) {
                interstitial.Show();
            } else {
                print("Interstitial is not ready yet");
            }
        }
        catch(Exception e) {
            Fabric.Crashlytics.Crashlytics.Log(e.Message);
            Debug.LogError(e.Message);
        }
    }
}
