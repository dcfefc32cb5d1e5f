using UnityEngine;

/// <summary>
/// The first scene: the managers that live through every scene load.
/// </summary>
public static class SplashScene
{
    public static void Build()
    {
        // The developers' switch that wipes the saved data: off, as in a release build, unless
        // DELETE_SAVED_DATA=1. Made first, so it wakes before the managers read the prefs.
        GameObject deleteSavedData = new GameObject("PlayerSavedDataDelete");
        deleteSavedData.SetActive(System.Environment.GetEnvironmentVariable("DELETE_SAVED_DATA") == "1");
        deleteSavedData.AddComponent<PlayerSavedDataDelete>();

        GameObject managers = new GameObject("Managers");
        managers.AddComponent<DontDestroyObject>();
        // PlayerPrefsManager first: its Awake sets up the encrypted prefs that AppManager reads.
        managers.AddComponent<PlayerPrefsManager>();
        managers.AddComponent<AppManager>()
            .Set("appState", Resources.Load<AppStateConfig>("AppState"))
            .Set("currentColoringBookConfig", Resources.Load<ColoringBookConfig>("ColoringBook"));
        managers.AddComponent<AnalyticsManager>();
        AD ad = managers.AddComponent<AD>();
        ad.GooglePlayAdAppId = "google-play-app";
        ad.GooglePlayAdUnitId = "google-play-rewarded";
        ad.GoogleInterstitialUnitId = "google-play-interstitial";
        ad.AmazonAdAppId = "amazon-app";
        ad.AmazonAdUnitId = "amazon-rewarded";
        ad.AmazonInterstitialUnitId = "amazon-interstitial";
        managers.AddComponent<IAPManager>();
        managers.AddComponent<NotificationManager>();
        managers.AddComponent<SceneManagerCA>();
        managers.AddComponent<AppRunsCounter>();
        managers.AddComponent<TmpObjects>();
        managers.AddComponent<TimeUtil>();
        managers.AddComponent<FullScreenWinFixer>();
        managers.AddComponent<DisableSimulateMouseAsTouch>();

        new GameObject("SceneInit").AddComponent<SceneInit>();
    }
}
