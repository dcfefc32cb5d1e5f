/*
 * Builds each list button, pop-up and palette prefab in code the first time its property is read
 * and keeps it in a static field, so both scenes get the same prefab for each kind. Each getter
 * assembles a parentless object, adds children and a controller filled by Set, links its buttons
 * to controller methods and stores what Engine.MakePrefab returns. The null test on the field is
 * the only cache check, so a field that reads as null again after an engine reset is rebuilt on
 * the next read.
 */
using PaintCraft.Demo.ColoringBook;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs that the scenes instantiate: made once, outside the scenes, and made again after the
/// engine was reset.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Each field holds a built prefab, or null until its property is first read.
    /// </summary>
    private static GameObject categoryButton;
    private static GameObject pageButton;
    private static GameObject premiumPopUp01;
    private static GameObject premiumPopUp02;
    private static GameObject rateUsPopUp;
    private static GameObject dailyFreePopUp;
    private static GameObject palettePopUp;
    private static GameObject palette;

    public static GameObject CategoryButton
    {
        get
        {
            if (categoryButton == null)
            {
                GameObject go = Ui.Button("CategoryButton", null);
                // The frame is the parent of the icon, the name frame and the name text, so they
                // sit together under it.
                Image frame = Ui.Image("Frame", go.transform);
                go.AddComponent<CategoryButtonController>()
                    .Set("image", Ui.Image("Icon", frame.transform))
                    .Set("frameImage", frame)
                    .Set("nameFrame", Ui.Image("NameFrame", frame.transform))
                    .Set("text", Ui.Text("Name", frame.transform, string.Empty))
                    .Set("button", go.GetComponent<Button>());
                categoryButton = Engine.MakePrefab(go);
            }
            return categoryButton;
        }
    }

    public static GameObject PageButton
    {
        get
        {
            if (pageButton == null)
            {
                GameObject go = Ui.Button("PageButton", null);
                // Regions, outline and the VIP mark sit under a Content child, which the
                // controller also gets.
                GameObject content = Ui.Obj("Content", go.transform);
                go.AddComponent<PageSelectButtonController>()
                    .Set("regions", Ui.Image("Regions", content.transform))
                    .Set("outline", Ui.Image("Outline", content.transform))
                    .Set("signVIP", Ui.Text("VIP", content.transform, "VIP").gameObject)
                    .Set("button", go.GetComponent<Button>())
                    .Set("content", content);
                pageButton = Engine.MakePrefab(go);
            }
            return pageButton;
        }
    }

    public static GameObject PremiumPopUp01
    {
        get
        {
            if (premiumPopUp01 == null)
            {
                // Both premium pop-ups come from MakePremiumPopUp and differ only in name and
                // offer text.
                premiumPopUp01 = MakePremiumPopUp("PremiumPopUp01", "Go premium: every picture and palette, no ads");
            }
            return premiumPopUp01;
        }
    }

    public static GameObject PremiumPopUp02
    {
        get
        {
            if (premiumPopUp02 == null)
            {
                premiumPopUp02 = MakePremiumPopUp("PremiumPopUp02", "Unlock everything with premium");
            }
            return premiumPopUp02;
        }
    }

    /// <summary>
    /// Returns the prefab without storing it; each caller assigns the result to its own field.
    /// </summary>
    private static GameObject MakePremiumPopUp(string name, string offer)
    {
        GameObject go = Ui.Obj(name, null);
        Image shade;
        GameObject panel = Ui.PopUpPanel("Premium", go.transform, out shade);
        PremiumPopUpController controller = go.AddComponent<PremiumPopUpController>()
            .Set("scaleObject", panel.transform)
            .Set("background", shade);
        Ui.Text("Offer", panel.transform, offer);
        // Five buttons, each linked to a controller method: three subscription lengths, restore,
        // and close through Hide.
        Ui.Button("BuyWeek", panel.transform, controller, "BuyWeekSubscription");
        Ui.Button("BuyMonth", panel.transform, controller, "BuyMonthSubscription");
        Ui.Button("BuyYear", panel.transform, controller, "BuyYearSubscription");
        Ui.Button("Restore", panel.transform, controller, "RestorePurchases");
        Ui.Button("ClosePremium", panel.transform, controller, "Hide");
        return Engine.MakePrefab(go);
    }

    public static GameObject RateUsPopUp
    {
        get
        {
            if (rateUsPopUp == null)
            {
                GameObject go = Ui.Obj("RateUsPopUp", null);
                Image shade;
                GameObject panel = Ui.PopUpPanel("RateUs", go.transform, out shade);
                // The rate controller gets one store link per platform; none of them appear as
                // text.
                RateUsPopUpController controller = go.AddComponent<RateUsPopUpController>()
                    .Set("scaleObject", panel.transform)
                    .Set("background", shade)
                    .Set("appAndroidUrl", "market://details?id=com.example.coloringbook")
                    .Set("appAmazonUrl", "amzn://apps/android?p=com.example.coloringbook")
                    .Set("appIOSUrl", "itms-apps://itunes.apple.com/app/id0000000000");
                Ui.Text("Question", panel.transform, "Do you like coloring with us?");
                // Rate, Later and No each call the controller method of the same name.
                Ui.Button("Rate", panel.transform, controller, "Rate");
                Ui.Button("Later", panel.transform, controller, "Later");
                Ui.Button("No", panel.transform, controller, "No");
                rateUsPopUp = Engine.MakePrefab(go);
            }
            return rateUsPopUp;
        }
    }

    public static GameObject DailyFreePopUp
    {
        get
        {
            if (dailyFreePopUp == null)
            {
                GameObject go = Ui.Obj("DailyFreePopUp", null);
                Image shade;
                GameObject panel = Ui.PopUpPanel("DailyFree", go.transform, out shade);
                Ui.Text("DailyFreeTitle", panel.transform, "Your free picture of the day");
                // The watch button gets an ad controller of its own and reaches the pop-up
                // controller only as watchADGameobject.
                GameObject watch = Ui.Button("DailyFreeWatchVideo", panel.transform);
                watch.AddComponent<ADButtonController>();
                GameObject getImageNow = Ui.Button("GetImageNow", panel.transform);
                DailyFreePopUpController controller = go.AddComponent<DailyFreePopUpController>()
                    .Set("scaleObject", panel.transform)
                    .Set("background", shade)
                    .Set("imagePreview", Ui.Image("DailyFreePreview", panel.transform))
                    .Set("watchADGameobject", watch)
                    .Set("getImageNowGameobject", getImageNow);
                // GetImageNow is made as a plain button and linked here because the controller it
                // calls needed that button before it existed.
                Ui.Wire(getImageNow, controller, "OpenDailyFreeCategory");
                Ui.Button("CloseDailyFree", panel.transform, controller, "Hide");
                dailyFreePopUp = Engine.MakePrefab(go);
            }
            return dailyFreePopUp;
        }
    }

    public static GameObject PalettePopUp
    {
        get
        {
            if (palettePopUp == null)
            {
                GameObject go = Ui.Obj("PalettePopUp", null);
                Image shade;
                GameObject panel = Ui.PopUpPanel("Palette", go.transform, out shade);
                GameObject watch = Ui.Button("PaletteWatchVideo", panel.transform);
                watch.AddComponent<ADButtonController>();
                GameObject timer = Ui.Obj("PaletteTimer", panel.transform);
                System.Collections.Generic.List<Image> previews = new System.Collections.Generic.List<Image>();
                // Five previews, the same count as the swatches in the Palette prefab.
                for (int i = 0; i < 5; i++)
                {
                    previews.Add(Ui.Image("PaletteColor" + i, panel.transform));
                }
                PalettePopUpController controller = go.AddComponent<PalettePopUpController>()
                    .Set("scaleObject", panel.transform)
                    .Set("background", shade)
                    .Set("paletteName", Ui.Text("PalettePopUpName", panel.transform, string.Empty, true))
                    .Set("colorPreviews", previews)
                    .Set("activeGameobject", watch)
                    .Set("notActiveGameobject", timer)
                    .Set("timerText", Ui.Text("PaletteTimerText", timer.transform, string.Empty));
                // Besides Hide, the panel has a button that calls the controller's ShowPremium.
                Ui.Button("PaletteGetPremium", panel.transform, controller, "ShowPremium");
                Ui.Button("ClosePalette", panel.transform, controller, "Hide");
                palettePopUp = Engine.MakePrefab(go);
            }
            return palettePopUp;
        }
    }

    public static GameObject Palette
    {
        get
        {
            if (palette == null)
            {
                GameObject go = Ui.Obj("Palette", null);
                // The Palette component is added before the swatches so each swatch's controller
                // can be given it as parentPalette.
                Palette component = go.AddComponent<Palette>();
                System.Collections.Generic.List<GameObject> swatches = new System.Collections.Generic.List<GameObject>();
                for (int i = 0; i < 5; i++)
                {
                    GameObject swatch = Ui.Obj("Swatch" + i, go.transform);
                    Image image = swatch.AddComponent<Image>();
                    // Each swatch carries a Toggle, which the host's toggle command can flip by
                    // name, as in "toggle Swatch2".
                    swatch.AddComponent<Toggle>();
                    // colorNumber runs from 0 to 4, one per swatch in creation order.
                    swatch.AddComponent<BrushColorToggleController>()
                        .Set("colorNumber", i)
                        .Set("parentPalette", component)
                        .Set("img", image);
                    GameObject outline = Ui.Obj("Outline", swatch.transform);
                    outline.AddComponent<Image>();
                    // The outline's controller gets the swatch's image, not the outline's own
                    // Image.
                    outline.AddComponent<OutlinePaletteController>().Set("img", image);
                    swatches.Add(swatch);
                }
                // colorPickerList receives the five swatch objects in index order.
                component.Set("colorPickerList", swatches)
                    .Set("paletteName", Ui.Text("PaletteName", go.transform, string.Empty, true))
                    .Set("premiumIcon", Ui.Text("PremiumIcon", go.transform, "premium").gameObject);
                // The Select button's controller gets the palette it belongs to.
                Ui.Button("Select", go.transform).AddComponent<PalettesScreenPremiumButtonController>().Set("palette", component);
                palette = Engine.MakePrefab(go);
            }
            return palette;
        }
    }
}
