/*
 * Builds the coloring scene in code: an event system, the paint page with its outline layers, an
 * orthographic camera whose controller is given the tools, the starting line colour and the page,
 * and one UI canvas holding the coloring, palettes and done screens with their top menus and
 * pop-ups. Parts are created first and handed to their controllers afterwards, so a button that
 * has to reach a controller built further down is kept in a local and linked once that controller
 * exists. Objects are given fixed names because Host.Find and Host.Show work by those names and
 * paths.
 */
using PaintCraft.Controllers;
using PaintCraft.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The coloring page: the page and its camera, the coloring, palettes and done screens and their
/// pop-ups.
/// </summary>
public static class ColoringPageScene
{
    public static void Build()
    {
        // Created before any UI so the canvas buttons below have an event system to receive
        // pointer input.
        new GameObject("EventSystem").AddComponent<EventSystem>();

        GameObject page = new GameObject("PaintCanvas");
        CanvasController canvasController = page.AddComponent<CanvasController>();
        // The outline layer is a child of the page and its inner layer a child of that; passing
        // false to SetParent keeps their local position, rotation and scale as created.
        GameObject outline = new GameObject("OutlineLayer");
        outline.transform.SetParent(page.transform, false);
        outline.AddComponent<OutlineLayerController>();
        GameObject outlineInner = new GameObject("OutlineInner");
        outlineInner.transform.SetParent(outline.transform, false);
        outlineInner.AddComponent<OutlineLayerInnerController>();

        GameObject screenCamera = new GameObject("ScreenCamera");
        // At z -10 the camera sits in front of the page at the origin; because it is orthographic,
        // that distance decides only what is in view, not how large the page looks.
        screenCamera.transform.position = new Vector3(0, 0, -10);
        ScreenCameraController cameraController = screenCamera.AddComponent<ScreenCameraController>();
        screenCamera.GetComponent<Camera>().orthographic = true;
        // The three tools are looked up by path under a Resources folder; an asset that is not
        // there comes back as null instead of throwing.
        cameraController.BucketTool = Resources.Load<Brush>("Brushes/Bucket");
        cameraController.MagnifierTool = Resources.Load<Brush>("Brushes/Magnifier");
        cameraController.ColorPickerTool = Resources.Load<Brush>("Brushes/ColorPicker");
        cameraController.LineConfig = new LineConfig();
        // The line colour is set through the config's Color member; Host.Show later prints the
        // current value as the brush colour.
        cameraController.LineConfig.Color.Color = new Color(0.9f, 0.1f, 0.1f, 1);
        cameraController.Canvas = canvasController;
        cameraController.CameraSize = new CameraSizeHandler();
        // Wheel zoom is on, so the host's scroll command, which sets a wheel value with the
        // pointer at the screen centre, can zoom the page.
        cameraController.ZoomOnMouseScroll = true;

        GameObject canvas = Ui.Canvas("ColoringCanvas");
        Transform root = canvas.transform;

        GameObject picker = Ui.Obj("ColorPicker", root);
        // The cursor is the picker's own child image and is handed to the controller under the
        // member name picker.
        picker.AddComponent<ColorPickerController>().Set("picker", Ui.Image("PickerCursor", picker.transform, false, false).gameObject);

        // The top menus of the three screens.
        GameObject coloringTopMenu = Ui.Bar(Ui.Image("ColoringTopMenu", root, true).gameObject, true, 160);
        Ui.Button("ColoringBack", coloringTopMenu.transform).AddComponent<ColoringPageBackButtonController>();
        Ui.Text("CategoryName", coloringTopMenu.transform, string.Empty).gameObject.AddComponent<CategoryNameController>();
        Ui.Button("Done", coloringTopMenu.transform).AddComponent<DoneButtonController>();
        // The Reset button is kept in a local because the pop-up it opens is built further down,
        // where it is linked to that pop-up's Show.
        GameObject resetButton = Ui.Button("Reset", coloringTopMenu.transform);
        Ui.Button("PremiumButton", coloringTopMenu.transform).AddComponent<PremiumButtonController>();
        // Each screen has its own 160-high top bar; the screens controller further down receives
        // all three alongside the screens.
        GameObject palettesTopMenu = Ui.Bar(Ui.Image("PalettesTopMenu", root, true).gameObject, true, 160);
        Ui.Button("PalettesBack", palettesTopMenu.transform).AddComponent<PaletteScreenBackButtonController>();
        GameObject doneTopMenu = Ui.Bar(Ui.Image("DoneTopMenu", root, true).gameObject, true, 160);
        Ui.Button("DoneBack", doneTopMenu.transform).AddComponent<DoneMenuBackButtonController>();
        Ui.Button("Home", doneTopMenu.transform).AddComponent<DoneMenuGoMainMenuButtonController>();

        // The coloring screen leaves the page free for taps, but for its bottom bar.
        GameObject coloringScreen = Ui.Obj("ColoringScreen", root);
        // The bottom bar is 240 high; together with the 160-high top bars these are the heights
        // given to the done screen's panel further down.
        GameObject bottomBar = Ui.Bar(Ui.Image("BottomBar", coloringScreen.transform, true).gameObject, false, 240);
        GameObject palettesButton = Ui.Button("Palettes", bottomBar.transform);
        GameObject strip = Ui.Obj("SwatchStrip", bottomBar.transform);
        // The swatch strip scrolls and clips what it holds with RectMask2D; its content child is
        // created inline and passed to the aspect-ratio controller as content.
        strip.AddComponent<ScrollRect>();
        strip.AddComponent<RectMask2D>();
        strip.AddComponent<SliderButtonsAspectRatioController>().Set("content", Ui.Obj("SwatchStripContent", strip.transform).GetComponent<RectTransform>());

        GameObject palettesScreen = Ui.Obj("PalettesScreen", root);
        Ui.Image("PalettesBackground", palettesScreen.transform, true);
        GameObject palettesList = Ui.Obj("PalettesList", palettesScreen.transform);
        // The palettes controller sits on its own object under the canvas, not inside
        // PalettesScreen; it gets the palette list asset, the Palette prefab, which Prefabs builds
        // on first read, and the list transform.
        Ui.Obj("PalettesController", root).AddComponent<PalettesScreenController>()
            .Set("palettesConfigList", Resources.Load<PalettesConfigList>("Palettes/PalettesConfigList"))
            .Set("palettePrefab", Prefabs.Palette)
            .Set("content", palettesList.transform);

        GameObject doneScreen = Ui.Obj("DoneScreen", root);
        GameObject review = Ui.Obj("Review", doneScreen.transform);
        // 160 and 240 must match the top and bottom bar heights above; change them together.
        review.AddComponent<ImageReviewPanelController>().Set("UICanvas", canvas.GetComponent<Canvas>()).Set("topPanelHeightInPixel", 160f).Set("bottomPanelHeight", 240f);
        DoneMenuController doneMenu = doneScreen.AddComponent<DoneMenuController>();
        // regions is assigned as a plain field rather than through Set, and points at the Coloring
        // image inside the done screen's panel.
        doneMenu.regions = Ui.Image("Coloring", review.transform);
        Ui.Image("Watermark", review.transform).gameObject.AddComponent<WatermarkController>();
        GameObject share = Ui.Button("Share", doneScreen.transform);
        share.AddComponent<FacebookPublish>();
        // The share button carries three components; ShareController gets the UniShare on the same
        // object and the done menu controller.
        ShareController shareController = share.AddComponent<ShareController>();
        shareController.uniShare = share.AddComponent<UniShare>();
        shareController.doneMenuController = doneMenu;

        // The screens controller sits on the canvas itself; the Palettes button can only be linked
        // to it once it exists, which is why that link comes next.
        ColoringPageScreensController screens = canvas.AddComponent<ColoringPageScreensController>()
            .Set("uiCanvasColoringScreen", coloringScreen)
            .Set("uiCanvasDoneScreen", doneScreen)
            .Set("uiCanvasPalettesScreen", palettesScreen)
            .Set("uiCanvasColoringTopMenu", coloringTopMenu)
            .Set("uiCanvasDoneTopMenu", doneTopMenu)
            .Set("uiCanvasPalettesTopMenu", palettesTopMenu);
        Ui.Wire(palettesButton, screens, "ShowPalettesScreen");

        GameObject resetPopUp = Ui.Obj("ResetPopUp", root);
        Image resetShade;
        // PopUpPanel returns the panel and, through out, the shade image behind it; the controller
        // gets the panel as scaleObject and the shade as background.
        GameObject resetPanel = Ui.PopUpPanel("Reset", resetPopUp.transform, out resetShade);
        Ui.Text("ResetQuestion", resetPanel.transform, "Start this picture again?");
        ResetPopUpController reset = resetPopUp.AddComponent<ResetPopUpController>().Set("scaleObject", resetPanel.transform).Set("background", resetShade);
        Ui.Button("CloseReset", resetPanel.transform, reset, "Hide");
        Ui.Wire(resetButton, reset, "Show");

        // Both managers get a prefab from Prefabs, built on first read, plus the canvas.
        Ui.Obj("PalettePopupManager", root).AddComponent<PalettePopupManager>().Set("palettePopupPrefab", Prefabs.PalettePopUp).Set("canvas", canvas);
        Ui.Obj("PremiumManager", root).AddComponent<PremiumManager>().Set("premiumPopUp01Prefab", Prefabs.PremiumPopUp01).Set("premiumPopUp02Prefab", Prefabs.PremiumPopUp02).Set("canvas", canvas);

        GameObject loading = Ui.Obj("LoadingScreen", root);
        loading.AddComponent<LoadingScreen>().Set("overlay", Ui.Image("Loading", loading.transform, true, false).gameObject);

        new GameObject("FPSDisplay").AddComponent<FPSDisplay>();
        // SceneInit is added last, once every object above exists.
        new GameObject("SceneInit").AddComponent<SceneInit>();
    }
}
