/*
 * Sizes a paged tutorial layout at play time and opens or closes it as a sub-screen of Help. Show
 * and Hide set the title, swap the back and menu buttons and toggle the navigation drawer.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class TutorialMenuController : Singleton<TutorialMenuController> {
    [SerializeField]
    private GameObject screen;
    [SerializeField]
    private GridLayoutGroup grid;
    [SerializeField]
    private ScrollRectSnapHelperHorizontal snapHelper;
    [SerializeField]
    private RectTransform contentWindow;
    [SerializeField]
    private RectTransform viewportWindow;

    private void Start() {
        // ExecuteInEditMode runs Start in the editor too; this guard keeps edit mode from resizing
        // the layout, where each run would multiply the width again.
        if (Application.isPlaying) {
            screen.SetActive(false);
            // sizeDelta.x is multiplied by the page count, so 800 becomes 2400 with 3 screens, and
            // each grid cell takes the content's full height.
            contentWindow.sizeDelta = new Vector2(contentWindow.sizeDelta.x * snapHelper.NumberOfScreens, contentWindow.sizeDelta.y);
            grid.cellSize = new Vector2(grid.cellSize.x, contentWindow.rect.height);
        }
    }

    public void Show() {
        Singleton<AnalyticsManager>.Inst.SendFirstRunInteraction("tutorial_opened", string.Empty);
        Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.Tutorial;
        Singleton<MainMenuController>.Inst.SetTitle("Tutorial");
        Singleton<MainMenuController>.Inst.gBackButton.SetActive(true);
        Singleton<MainMenuController>.Inst.gMenuButton.SetActive(false);
        Singleton<NavigationDrawer>.Inst.navDrawer.enabled = false;
        screen.SetActive(true);
    }

    public void Hide() {
        Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.Help;
        Singleton<MainMenuController>.Inst.SetTitle("Help");
        Singleton<MainMenuController>.Inst.gBackButton.SetActive(false);
        Singleton<MainMenuController>.Inst.gMenuButton.SetActive(true);
        Singleton<NavigationDrawer>.Inst.navDrawer.enabled = true;
        screen.SetActive(false);
    }
}
