/*
 * Holds app-wide settings and session state as a ScriptableObject asset. This includes timeouts
 * set in the inspector, rate-us and premium popup tuning, the selected category and page, the
 * special categories such as My Works and Gallery, and the current screen and popup. Serialized
 * fields persist in the asset, while the three NonSerialized flags reset to their initializers
 * whenever the object is loaded. Most members are plain getters or getter and setter pairs.
 * CurrentScreen and CurrentPopUp also send an analytics event when assigned.
 */
using PaintCraft.Canvas.Configs;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
[ExecuteInEditMode] 
public class AppStateConfig : ScriptableObject
{
    [SerializeField]
    public int premiumPopupSplitTestVersion;

    [SerializeField]
    public string androidBundleVersion;

    [SerializeField]
    public string iosBuildVersion;

    [SerializeField]
    private int rewardTimeoutInSec;

    [SerializeField]
    private int paletteUnlockRewardTimeoutInSec;

    [SerializeField]
    private int dailyFreeTimeoutInSec;

    [SerializeField]
    private int rateUsNumberOfRunsBetweenShow;

    [SerializeField]
    private int rateUsNativeReviewTimeoutInSec;

    [SerializeField]
    private int rateUsFirstAppearingTimeoutInSec;

    [SerializeField]
    private int rateUsLaterTimeoutInSec;

    [SerializeField]
    private int rateUsNoTimeoutInSec;

    /// <summary>
    /// The Range attribute only limits the inspector slider to 0 through 100; a value written from
    /// code is not clamped.
    /// </summary>
    [SerializeField]
    [Range(0, 100)]
    private int secondPremiumPopupShowingPercent;

    [SerializeField]
    private ImageCategoryConfig currentCategory;

    [SerializeField]
    private ColoringPageConfig currentPage;

    [SerializeField]
    private ImageCategoryConfig myWorksCategory;

    [SerializeField]
    private ImageCategoryConfig galleryCategory;

    [SerializeField]
    private ImageCategoryConfig dailyFreeCategory;

    [SerializeField]
    private ImageCategoryConfig newImagesCategory;

    [SerializeField]
    private AppScreen currentScreen;

    [SerializeField]
    private PopUp currentPopUp;

    [SerializeField] 
    private bool isVIPEnabled;

    /// <summary>
    /// Not serialized, so it is false each time the asset is loaded, and it is exposed read-only
    /// through AppInitialized.
    /// </summary>
    [System.NonSerialized]
    private bool appInitialized;

    [System.NonSerialized] 
    private bool vipPopUpIsActive;

    /// <summary>
    /// Starts true every time the asset is loaded, because the field is not serialized and so no
    /// saved value ever replaces the initializer.
    /// </summary>
    [System.NonSerialized] 
    private bool needToShowDailyFree = true;

    /// <summary>
    /// The 0.5 default applies to newly created assets; an existing asset keeps whatever value it
    /// has saved.
    /// </summary>
    [SerializeField]
    private float colorPickDuration = 0.5f;

    [SerializeField]
    private AndroidStore targetAndroidStore;

    /// <summary>
    /// Member names are sent as strings in screen_visit events, so renaming one changes the value
    /// analytics receives.
    /// </summary>
    public enum AppScreen
    {
        MainMenu,
        Coloring,
        DoneMenu,
        Slider,
        Settings,
        Help,
        SubscriptionFAQ,
        Tutorial,
        Palettes
    }

    /// <summary>
    /// None is a real member, so setting CurrentPopUp to None also sends a popup_opened event with
    /// "None".
    /// </summary>
    public enum PopUp
    {
        None,
        Premium,
        DailyFree,
        UnlockImage,
        RateUs,
        Reset,
        UnlockPalette
    }

    public int PremiumPopupSplitTestVersion
    {
        get { return premiumPopupSplitTestVersion; }
    }

    public int RateUsNumberOfRunsBetweenShow
    {
        get { return rateUsNumberOfRunsBetweenShow; }
    }

    public int RateUsNativeReviewTimeoutInSec
    {
        get { return rateUsNativeReviewTimeoutInSec; }
    }

    public int RateUsFirstAppearingTimeoutInSec
    {
        get { return rateUsFirstAppearingTimeoutInSec; }
    }

    public int RateUsLaterTimeoutInSec
    {
        get { return rateUsLaterTimeoutInSec; }
    }

    public int SecondPremiumPopupShowingPercent
    {
        get { return secondPremiumPopupShowingPercent; }
    }

    public int RateUsNoTimeoutInSec
    {
        get { return rateUsNoTimeoutInSec; }
    }

    public float ColorPickDuration
    {
        get { return colorPickDuration; }
    }

    public AndroidStore TargetAndroidStore
    {
        get { return targetAndroidStore; }
    }

    public bool VIPPopUpIsActive
    {
        get { return vipPopUpIsActive; }
        set { vipPopUpIsActive = value; }
    }

    public int RewardTimeoutInSec
    {
        get { return rewardTimeoutInSec; }
    }

    public int PaletteUnlockRewardTimeoutInSec
    {
        get { return paletteUnlockRewardTimeoutInSec; }
    }

    public int DailyFreeTimeoutInSec
    {
        get { return dailyFreeTimeoutInSec; }
    }

    public bool NeedToShowDailyFree
    {
        get { return needToShowDailyFree; }
        set { needToShowDailyFree = value; }
    }

    public ImageCategoryConfig CurrentCategory
    {
        get { return currentCategory; }
        set { currentCategory = value; }
    }

    public ImageCategoryConfig MyWorksCategory
    {
        get { return myWorksCategory; }
        set { myWorksCategory = value; }
    }

    public ImageCategoryConfig GalleryCategory
    {
        get { return galleryCategory; }
        set { galleryCategory = value; }
    }

    public ImageCategoryConfig DailyFreeCategory
    {
        get { return dailyFreeCategory; }
        set { dailyFreeCategory = value; }
    }
    
    public ImageCategoryConfig NewImagesCategory
    {
        get { return newImagesCategory; }
        set { newImagesCategory = value; }
    }
    
    public ColoringPageConfig CurrentPage
    {
        get { return currentPage; }
        set { currentPage = value; }
    }

    public AppScreen CurrentScreen
    {
        get { return currentScreen; }
        set
        {
            // The event fires only on an actual change: assigning Coloring while already on
            // Coloring neither logs nor writes.
            if (currentScreen != value)
            {
                AnalyticsWrapper.CustomEvent("screen_visit", new Dictionary<string, object>
                {
                    {"screen", value.ToString()}
                });

                currentScreen = value;
            }
        }
    }

    public PopUp CurrentPopUp
    {
        get { return currentPopUp; }
        set
        {
            // Unlike CurrentScreen, every assignment logs popup_opened, even when it repeats the
            // current value.
            AnalyticsWrapper.CustomEvent("popup_opened", new Dictionary<string, object>
            {
                {"popup", value.ToString()}
            });

            currentPopUp = value;
        }
    }

    public bool IsVIPEnabled
    {
        get { return isVIPEnabled; }
        set { isVIPEnabled = value; }
    }

    public bool AppInitialized
    {
        get { return appInitialized; }
    }
}
