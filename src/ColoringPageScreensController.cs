/*
 * Switches the coloring scene between the coloring screen and two overlays, the done menu and the
 * palettes screen, each with its own panel and top menu. Each Show method logs an analytics event,
 * hides the canvas visuals, swaps the coloring panel for its overlay, hides the loading screen and
 * records the screen in AppState.CurrentScreen. The matching Hide method reverses the swap and
 * sets the screen back to Coloring. Each pair touches only the coloring panel and its own overlay,
 * so the other overlay keeps whatever state it had.
 */
using PaintCraft.Controllers;
using UnityEngine;

public class ColoringPageScreensController : Singleton<ColoringPageScreensController>
{
    [SerializeField]
    GameObject uiCanvasColoringScreen;

    [SerializeField]
    GameObject uiCanvasDoneScreen;

    [SerializeField]
    GameObject uiCanvasPalettesScreen;

    [SerializeField]
    GameObject uiCanvasColoringTopMenu;

    [SerializeField]
    GameObject uiCanvasDoneTopMenu;

    [SerializeField]
    GameObject uiCanvasPalettesTopMenu;



    // Use this for initialization
    void Start()
    {
        // Starts on the coloring screen with both overlays and their top menus off, whatever state
        // the scene was saved with.
        uiCanvasColoringScreen.SetActive(true);
        uiCanvasDoneScreen.SetActive(false);
        uiCanvasPalettesScreen.SetActive(false);

        uiCanvasColoringTopMenu.SetActive(true);
        uiCanvasDoneTopMenu.SetActive(false);
        uiCanvasPalettesTopMenu.SetActive(false);
    }


    public void ShowDoneMenu()
    {
        Singleton<AnalyticsManager>.Inst.SendFirstRunInteraction("done_menu_opened", string.Empty);
        // Canvas visuals stay hidden while an overlay covers the drawing, and the matching Hide
        // method shows them again.
        Singleton<CanvasController>.Inst.ShowVisuals(false);
        uiCanvasDoneScreen.SetActive(true);
        uiCanvasColoringScreen.SetActive(false);
        Singleton<LoadingScreen>.Inst.Hide();

        uiCanvasColoringTopMenu.SetActive(false);
        uiCanvasDoneTopMenu.SetActive(true);

        Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.DoneMenu;
    }

    public void HideDoneMenu()
    {
        uiCanvasColoringScreen.SetActive(true);
        uiCanvasDoneScreen.SetActive(false);
        Singleton<CanvasController>.Inst.ShowVisuals(true);

        uiCanvasColoringTopMenu.SetActive(true);
        uiCanvasDoneTopMenu.SetActive(false);

        Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.Coloring;
    }

    public void HidePalettesScreen()
    {
        uiCanvasColoringScreen.SetActive(true);
        uiCanvasPalettesScreen.SetActive(false);
        Singleton<CanvasController>.Inst.ShowVisuals(true);

        uiCanvasColoringTopMenu.SetActive(true);
        uiCanvasPalettesTopMenu.SetActive(false);

        Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.Coloring;
    }

    public void ShowPalettesScreen()
    {
        Singleton<AnalyticsManager>.Inst.SendFirstRunInteraction("palettes_screen_opened", string.Empty);
        Singleton<CanvasController>.Inst.ShowVisuals(false);
        uiCanvasPalettesScreen.SetActive(true);
        uiCanvasColoringScreen.SetActive(false);
        Singleton<LoadingScreen>.Inst.Hide();

        uiCanvasColoringTopMenu.SetActive(false);
        uiCanvasPalettesTopMenu.SetActive(true);

        Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.Palettes;
    }

}
