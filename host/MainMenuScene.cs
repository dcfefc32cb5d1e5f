/*
 * Builds the main menu scene in code under one canvas: a top bar with title, drawer, back and
 * premium buttons, the category and page lists, an empty-works notice, a navigation drawer,
 * settings, help, FAQ and tutorial screens, pop-up managers and a loading overlay. The top bar
 * comes first because the main menu controller and the drawer need its buttons. BuildDrawer runs
 * before BuildSettings and BuildHelp because they take the drawer's Settings and Help entries from
 * the NavigationDrawer it returns. Controllers are filled with Set, keyed by member name, or by
 * plain field assignment, and buttons reach controller methods through Ui.Wire or the Ui.Button
 * overload that takes a target and a method name.
 */
using System.Collections.Generic;
using ColoringBook.Controllers;
using MaterialUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The main menu: the gallery and page lists, the drawer, settings, help, FAQ, tutorial and the
/// pop-ups.
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        // The event system comes first so the canvas buttons can receive input; the split-screen
        // camera is the only camera this scene creates.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject splitScreenCamera = new GameObject("SplitScreenCamera");
        splitScreenCamera.AddComponent<Camera>();
        splitScreenCamera.AddComponent<SplitScreenCameraAspectController>();

        GameObject canvas = Ui.Canvas("MainCanvas");
        Transform root = canvas.transform;

        // Top bar: title, drawer and back buttons, premium.
        GameObject topBar = Ui.Bar(Ui.Image("TopBar", root, true).gameObject, true, 160);
        Text title = Ui.Text("Title", topBar.transform, "Gallery", true);
        GameObject menuButton = Ui.Button("MenuButton", topBar.transform);
        // The back button is kept in a local because the main menu controller and the drawer both
        // hold it, next to the menu button.
        GameObject backButton = Ui.Button("BackButton", topBar.transform, null, null, false);
        backButton.AddComponent<MainMenuBackButtonController>();
        Ui.Button("PremiumButton", topBar.transform).AddComponent<PremiumButtonController>();
        // The controller sits on the canvas and gets the back button, the menu button and the
        // title text, which starts as "Gallery".
        canvas.AddComponent<MainMenuController>().Set("gBackButton", backButton).Set("gMenuButton", menuButton).Set("txtTitle", title);

        // The lists of categories and of pages.
        GameObject content = Ui.Obj("Content", root);
        // Both Set calls pass the same canvas RectTransform, once as the material canvas and once
        // as the scroll canvas.
        content.AddComponent<MainContentShiftController>().Set("recMaterialCanvas", canvas.GetComponent<RectTransform>()).Set("recScrollCanvas", canvas.GetComponent<RectTransform>());
        content.AddComponent<TransformChangerOnAndroid>();
        content.AddComponent<SubMenuManager>();

        GameObject categories = Ui.Obj("Categories", content.transform);
        ScrollRect categoryScroll = categories.AddComponent<ScrollRect>();
        GameObject categoryList = Ui.Obj("CategoryList", categories.transform);
        // Zero scale makes the list count as hidden to Host.Find and Host.Show, so its buttons
        // cannot be reached by name until something scales it up.
        categoryList.transform.localScale = Vector3.zero;
        categoryScroll.content = categoryList.GetComponent<RectTransform>();
        // The category controller gets the CategoryButton prefab, the list rect and the scroll
        // rect, whose content was pointed at the same list just above.
        categories.AddComponent<CategoryMenuController>().Set("buttonPrefab", Prefabs.CategoryButton).Set("content", categoryList.GetComponent<RectTransform>()).Set("scrollRect", categoryScroll);

        GameObject pages = Ui.Obj("Pages", content.transform);
        // The pages use FastScrollRect but are wired the same way: content is the list, which also
        // starts at zero scale.
        FastScrollRect pageScroll = pages.AddComponent<FastScrollRect>();
        GameObject pageList = Ui.Obj("PageList", pages.transform);
        pageList.transform.localScale = Vector3.zero;
        pageScroll.content = pageList.GetComponent<RectTransform>();
        // Unlike the categories, the page controller sits on the list itself and gets its own rect
        // as contentWindow.
        pageList.AddComponent<SubCategoryMenuController>().Set("buttonPrefab", Prefabs.PageButton).Set("contentWindow", pageList.GetComponent<RectTransform>()).Set("scrollRect", pageScroll);

        // The panel is built directly under the canvas and handed to EmptyWorksController, on a
        // separate object, as gChild.
        GameObject emptyWorksPanel = Ui.Obj("EmptyWorksPanel", root, false);
        emptyWorksPanel.AddComponent<RatioScale>();
        Ui.Text("EmptyWorksText", emptyWorksPanel.transform, "You have not colored a picture yet");
        Ui.Image("EmptyWorksArrow", emptyWorksPanel.transform).gameObject.AddComponent<SlideMotion>();
        Ui.Button("EmptyWorksButton", emptyWorksPanel.transform).AddComponent<EmptyWorksButtonController>();
        Ui.Obj("EmptyWorks", root).AddComponent<EmptyWorksController>().Set("gChild", emptyWorksPanel);

        Ui.Image("Watermark", root).gameObject.AddComponent<WatermarkController>();
        new GameObject("TestDisplay").AddComponent<TestDisplay>();

        // BuildDrawer must come before the two calls below: they read its Settings and Help
        // entries, which are null until it has set them.
        NavigationDrawer navigation = BuildDrawer(root, menuButton, backButton);
        BuildSettings(root, navigation.navDrawerListButtonSettings.gameObject);
        BuildHelp(root, navigation.navDrawerListButtonHelp.gameObject);

        // Pop-ups, over the screens.
        Ui.Obj("PremiumManager", root).AddComponent<PremiumManager>().Set("premiumPopUp01Prefab", Prefabs.PremiumPopUp01).Set("premiumPopUp02Prefab", Prefabs.PremiumPopUp02).Set("canvas", canvas);
        Ui.Obj("RateUsManager", root).AddComponent<RateUsManager>().Set("rateUsPopUpPrefab", Prefabs.RateUsPopUp).Set("canvas", canvas);
        Ui.Obj("DailyFreeManager", root).AddComponent<DailyFreeManager>().Set("dailyFreePopUpPrefab", Prefabs.DailyFreePopUp).Set("canvas", canvas);
        BuildUnlockArtboardPopUp(root);

        GameObject loading = Ui.Obj("LoadingScreen", root);
        loading.AddComponent<LoadingScreen>().Set("overlay", Ui.Image("Loading", loading.transform, true, false).gameObject);

        new GameObject("SceneInit").AddComponent<SceneInit>();
    }

    private static NavigationDrawer BuildDrawer(Transform root, GameObject menuButton, GameObject backButton)
    {
        GameObject drawer = Ui.Obj("NavDrawer", root);
        MaterialNavDrawer navDrawer = drawer.AddComponent<MaterialNavDrawer>();
        // The drawer animation and the menu button's delay are both 0.3 s; the host's one-second
        // settle after each command covers either.
        navDrawer.animationDuration = 0.3f;
        menuButton.AddComponent<MainMenuSliderButtonController>().Set("drawer", navDrawer).Set("delay", 0.3f);
        NavigationDrawer navigation = drawer.AddComponent<NavigationDrawer>();
        navigation.navDrawer = navDrawer;
        navigation.gMenuButton = menuButton;
        navigation.gBackButton = backButton;

        // Each entry is made by DrawerButton and stored in its own NavigationDrawer field before
        // its controller or link is added.
        navigation.navDrawerListButtonNew = DrawerButton("New", drawer.transform, "New!");
        navigation.navDrawerListButtonNew.gameObject.AddComponent<NewImagesButtonController>();
        navigation.navDrawerListButtonDaily = DrawerButton("DailyFree", drawer.transform, "Daily Free");
        navigation.navDrawerListButtonDaily.gameObject.AddComponent<DailyFreeButtonController>();
        navigation.navDrawerListButtonGallery = DrawerButton("Gallery", drawer.transform, "Gallery");
        navigation.navDrawerListButtonGallery.gameObject.AddComponent<GalleryButtonController>();
        navigation.navDrawerListButtonMyWorks = DrawerButton("MyWorks", drawer.transform, "My Works");
        navigation.navDrawerListButtonMyWorks.gameObject.AddComponent<MyWorksButtonController>();
        navigation.navDrawerListButtonSettings = DrawerButton("Settings", drawer.transform, "Settings");
        // Settings and Help get no controller of their own here; they are linked to the drawer's
        // ShowSettings and ShowHelp, and BuildSettings and BuildHelp link them a second time to
        // their screens.
        Ui.Wire(navigation.navDrawerListButtonSettings.gameObject, navigation, "ShowSettings");
        navigation.navDrawerListButtonHelp = DrawerButton("Help", drawer.transform, "Help");
        Ui.Wire(navigation.navDrawerListButtonHelp.gameObject, navigation, "ShowHelp");
        return navigation;
    }

    private static NavigationDrawerListButton DrawerButton(string name, Transform drawer, string label)
    {
        GameObject button = Ui.Button(name, drawer);
        // Label and icon are children of the button; the list button also gets the highlight and
        // normal colours.
        return button.AddComponent<NavigationDrawerListButton>()
            .Set("text", Ui.Text(name + "Label", button.transform, label, true))
            .Set("icon", Ui.Image(name + "Icon", button.transform))
            .Set("highlightColor", new Color(0.9f, 0.3f, 0.4f, 1))
            .Set("normalColor", new Color(0.3f, 0.3f, 0.3f, 1));
    }

    private static void BuildSettings(Transform root, GameObject drawerButton)
    {
        GameObject settings = Ui.Obj("SettingsMenu", root);
        GameObject screen = Ui.Obj("SettingsScreen", settings.transform, false);
        // The screen is moved 3208 units down from its parent; HelpScreen uses the same offset.
        screen.transform.localPosition = new Vector3(0, -3208, 0);
        Ui.Image("SettingsBack", screen.transform, true);
        // Both premium blocks are built; the controller receives one as premiumIsActiveBlock and
        // the other as premiumNotActiveBlock.
        GameObject active = Ui.Obj("PremiumActive", screen.transform);
        Ui.Text("PremiumActiveText", active.transform, "Premium is active");
        GameObject notActive = Ui.Obj("PremiumNotActive", screen.transform);
        Ui.Button("GetPremium", notActive.transform).AddComponent<PremiumButtonController>();
        Ui.Text("AppVersion", screen.transform, string.Empty).gameObject.AddComponent<AppVersionController>();
        // The restore hint gets RuntimePlatform.IPhonePlayer as platformToShow.
        Ui.Text("RestoreHint", screen.transform, "Bought premium on another device? Restore it from the premium offer.")
            .gameObject.AddComponent<ShowOnlyOnPlatform2>().Set("platformToShow", RuntimePlatform.IPhonePlayer);
        Ui.Button("ContactUs", screen.transform).AddComponent<SendMail>();
        // The follow button gets one app link per store and a separate web link.
        Ui.Button("FollowUs", screen.transform).AddComponent<OpenAppOrURLButtonController>()
            .Set("appAndroidUrl", "instagram://user?username=example.coloringbook")
            .Set("appAmazonUrl", "instagram://user?username=example.coloringbook")
            .Set("appIOSUrl", "instagram://user?username=example.coloringbook")
            .Set("webUrl", "https://www.instagram.com/example.coloringbook/");
        // Purchaser sits on the settings object, and its three buttons go on the settings screen.
        Purchaser purchaser = settings.AddComponent<Purchaser>();
        Ui.Button("PurchaserBuyNonConsumable", screen.transform, purchaser, "BuyNonConsumable");
        Ui.Button("PurchaserBuySubscription", screen.transform, purchaser, "BuySubscription");
        Ui.Button("PurchaserRestore", screen.transform, purchaser, "RestorePurchases");
        SettingsMenuController controller = settings.AddComponent<SettingsMenuController>()
            .Set("settingsScreen", screen)
            .Set("premiumIsActiveBlock", active)
            .Set("premiumNotActiveBlock", notActive);
        // The drawer's Settings entry closes the drawer, then opens the screen after it has slid.
        Ui.Wire(drawerButton, controller, "ShowWithDelay");
    }

    private static void BuildHelp(Transform root, GameObject drawerButton)
    {
        GameObject help = Ui.Obj("HelpMenu", root);
        GameObject helpScreen = Ui.Obj("HelpScreen", help.transform, false);
        helpScreen.transform.localPosition = new Vector3(0, -3208, 0);
        Ui.Image("HelpBack", helpScreen.transform, true);
        // The help controller gets only its screen; the FAQ and Tutorial buttons on that screen
        // are added further down.
        HelpMenuController controller = help.AddComponent<HelpMenuController>().Set("helpScreen", helpScreen);
        Ui.Wire(drawerButton, controller, "ShowWithDelay");

        GameObject faq = Ui.Obj("FAQMenu", root);
        GameObject faqScreen = Ui.Obj("FAQScreen", faq.transform, false);
        // The FAQ controller gets one text shown on its screen plus three store-specific strings
        // held as plain strings rather than on screen.
        SubcriptionFAQMenuController faqController = faq.AddComponent<SubcriptionFAQMenuController>()
            .Set("screen", faqScreen)
            .Set("faqText", Ui.Text("FAQText", faqScreen.transform, "Subscriptions renew until you cancel them in your store account."))
            .Set("googleFAQ", "Google Play: a subscription renews until you cancel it in the Play Store, under Subscriptions.")
            .Set("appleFAQ", "App Store: a subscription renews until you cancel it in Settings, under your Apple ID.")
            .Set("amazonFAQ", "Amazon Appstore: a subscription renews until you cancel it under Your Memberships and Subscriptions.");
        Ui.Button("FAQ", helpScreen.transform, faqController, "Show");

        GameObject tutorial = Ui.Obj("TutorialMenu", root);
        GameObject tutorialScreen = Ui.Obj("TutorialScreen", tutorial.transform);
        GameObject scroll = Ui.Obj("TutorialScroll", tutorialScreen.transform);
        // Scrolling is horizontal only; vertical is switched off below.
        ScrollRect scrollRect = scroll.AddComponent<ScrollRect>();
        Ui.Image("TutorialScrollArea", scroll.transform, true);
        GameObject viewport = Ui.Obj("Viewport", scroll.transform);
        GameObject pages = Ui.Obj("TutorialPages", viewport.transform);
        RectTransform pagesRect = pages.GetComponent<RectTransform>();
        GridLayoutGroup grid = pages.AddComponent<GridLayoutGroup>();
        // Each cell is 1080 by 1080, the same width given to the content rect below.
        grid.cellSize = new Vector2(1080, 1080);
        scrollRect.content = pagesRect;
        scrollRect.viewport = viewport.GetComponent<RectTransform>();
        scrollRect.vertical = false;
        ScrollRectSnapHelperHorizontal snapHelper = scroll.AddComponent<ScrollRectSnapHelperHorizontal>();
        // Three screens for the snap helper, matching the three pages the loop creates; change
        // both together.
        snapHelper.NumberOfScreens = 3;
        // The content is one viewport wide here; the tutorial widens it to one width per page.
        pagesRect.anchorMin = new Vector2(0, 0);
        pagesRect.anchorMax = new Vector2(0, 1);
        pagesRect.pivot = new Vector2(0, 0.5f);
        pagesRect.sizeDelta = new Vector2(1080, 0);
        for (int i = 0; i < 3; i++)
        {
            GameObject page = Ui.Obj("TutorialPage" + i, pages.transform);
            // Each page's StreamVideo gets its index, a dot placed on the tutorial screen rather
            // than the page, a spinner, a RawImage to draw into, a VideoPlayer on the page itself
            // and the shared snap helper.
            page.AddComponent<StreamVideo>()
                .Set("tutorialIndex", i)
                .Set("dotImage", Ui.Image("Dot" + i, tutorialScreen.transform))
                .Set("activeDotColor", new Color(0.9f, 0.3f, 0.4f, 1))
                .Set("nonActiveDotColor", new Color(0.8f, 0.8f, 0.8f, 1))
                .Set("spinner", Ui.Image("Spinner" + i, page.transform).gameObject)
                .Set("image", Ui.Obj("Video" + i, page.transform).AddComponent<RawImage>())
                .Set("videoPlayer", page.AddComponent<VideoPlayer>())
                .Set("snapHelper", snapHelper);
        }
        // The cursor follows the same snap helper, has one colour for low and one for high screen
        // numbers, and takes screen 0 as its leftmost.
        Ui.Image("Cursor", tutorialScreen.transform).gameObject.AddComponent<ScreenColorsCursor>()
            .Set("scrollHelper", snapHelper)
            .Set("colorOnLowScreen", new Color(0.9f, 0.3f, 0.4f, 1))
            .Set("colorOnHighScreen", new Color(0.3f, 0.6f, 0.9f, 1))
            .Set("leftScreenNumber", 0);
        // The tutorial controller gets the screen, the grid, the snap helper and the content and
        // viewport rects built above.
        TutorialMenuController tutorialController = tutorial.AddComponent<TutorialMenuController>()
            .Set("screen", tutorialScreen)
            .Set("grid", grid)
            .Set("snapHelper", snapHelper)
            .Set("contentWindow", pagesRect)
            .Set("viewportWindow", viewport.GetComponent<RectTransform>());
        Ui.Button("Tutorial", helpScreen.transform, tutorialController, "Show");
    }

    private static void BuildUnlockArtboardPopUp(Transform root)
    {
        GameObject popUp = Ui.Obj("UnlockArtboardPopUp", root);
        Image shade;
        // The panel comes back from PopUpPanel with its shade image through out; the controller
        // gets them as scaleObject and background.
        GameObject panel = Ui.PopUpPanel("Unlock", popUp.transform, out shade);
        GameObject watch = Ui.Button("UnlockWatchVideo", panel.transform);
        watch.AddComponent<ADButtonController>();
        GameObject timer = Ui.Obj("UnlockTimer", panel.transform);
        // The watch button and the timer are handed over as the active and not-active objects; the
        // timer's text is its own child.
        UnlockArtboardPopUpController controller = popUp.AddComponent<UnlockArtboardPopUpController>()
            .Set("scaleObject", panel.transform)
            .Set("background", shade)
            .Set("imagePreview", Ui.Image("UnlockPreview", panel.transform))
            .Set("activeGameobject", watch)
            .Set("notActiveGameobject", timer)
            .Set("timerText", Ui.Text("UnlockTimerText", timer.transform, string.Empty));
        Ui.Button("CloseUnlock", panel.transform, controller, "Hide");
    }
}
