using System;
using UnityEngine;

/// <summary>
/// Holds the app settings asset and the coloring book, and the saved state that the screens read
/// on every scene: premium status, cooldown ends and first-run flags.
/// </summary>
public class AppManager : Singleton<AppManager>
{
    [SerializeField]
    private AppStateConfig appState;

    [SerializeField]
    private ColoringBookConfig currentColoringBookConfig;

    private DateTime unlockTime;
    private DateTime paletteUnlockTime;
    private DateTime dailyFreeUnlockTime;
    private string appFirstInstalledVersion;
    private bool dailyFreePopUpFirstOpeningStatus;
    private bool coloringPageWasOpenedSinceInstall;
    private bool premiumChecked;

    public AppStateConfig AppState
    {
        get { return appState; }
    }

    public ColoringBookConfig CurrentColoringBookConfig
    {
        get { return currentColoringBookConfig; }
    }

    public DateTime UnlockTime
    {
        get { return unlockTime; }
        set { unlockTime = value; }
    }

    public DateTime PaletteUnlockTime
    {
        get { return paletteUnlockTime; }
        set { paletteUnlockTime = value; }
    }

    public DateTime DailyFreeUnlockTime
    {
        get { return dailyFreeUnlockTime; }
        set { dailyFreeUnlockTime = value; }
    }

    public string AppFirstInstalledVersion
    {
        get { return appFirstInstalledVersion; }
    }

    public bool DailyFreePopUpFirstOpeningStatus
    {
        get { return dailyFreePopUpFirstOpeningStatus; }
        set
        {
            dailyFreePopUpFirstOpeningStatus = value;
            if (value)
            {
                Singleton<PlayerPrefsManager>.Inst.SaveDailyFreePopUpFirstOpeningStatus();
            }
        }
    }

    public bool ColoringPageWasOpenedSinceInstall
    {
        get { return coloringPageWasOpenedSinceInstall; }
        set
        {
            coloringPageWasOpenedSinceInstall = value;
            if (value)
            {
                Singleton<PlayerPrefsManager>.Inst.SaveColoringPageWasOpened();
            }
        }
    }

    /// <summary>
    /// Kept for this run only, so each start checks the subscription once.
    /// </summary>
    public bool PremiumChecked
    {
        get { return premiumChecked; }
        set { premiumChecked = value; }
    }

    /// <summary>
    /// PlayerPrefsManager must wake first, since the premium status is encrypted.
    /// </summary>
    private void Awake()
    {
        PlayerPrefsManager prefs = Singleton<PlayerPrefsManager>.Inst;
        appState.IsVIPEnabled = prefs.LoadPremiumStatus();
        unlockTime = prefs.LoadTime("UnlockImage");
        paletteUnlockTime = prefs.LoadTime("UnlockPalette");
        dailyFreeUnlockTime = prefs.LoadTime("UnlockDailyFree");

        appFirstInstalledVersion = prefs.LoadAppFirstInstalledVersion();
        if (appFirstInstalledVersion == string.Empty)
        {
            appFirstInstalledVersion = Application.version;
            prefs.SaveAppFirstInstalledVersion(appFirstInstalledVersion);
        }

        dailyFreePopUpFirstOpeningStatus = prefs.LoadDailyFreePopUpFirstOpeningStatus();
        coloringPageWasOpenedSinceInstall = prefs.LoadColoringPageFirstOpeningStatus();
        DailyFreePopUpController.UpdateDailyFreeCategory();
    }
}
