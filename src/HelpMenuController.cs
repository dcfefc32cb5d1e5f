using DG.Tweening;
using UnityEngine;

/// <summary>
/// Help screen that slides up into view and slides away before being disabled, as the settings
/// screen does; its FAQ and Tutorial buttons open those screens over it.
/// </summary>
public class HelpMenuController : Singleton<HelpMenuController> {
    [SerializeField]
    private GameObject helpScreen;

    public void ShowWithDelay() {
        // Show is called by name, so renaming it breaks this delayed call silently.
        Invoke("Show", 0.5f);
    }

    public void Show() {
        Singleton<SettingsMenuController>.Inst.Hide();
        Singleton<AnalyticsManager>.Inst.SendFirstRunInteraction("help_opened", string.Empty);
        Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.Help;
        Singleton<NavigationDrawer>.Inst.UpdateHighlight(AppStateConfig.AppScreen.Help);
        Singleton<MainMenuController>.Inst.SetTitle("Help");
        helpScreen.SetActive(true);
        DOTween.Sequence().Append(helpScreen.transform.DOLocalMoveY(0, 0.1f));
    }

    public void Hide() {
        Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.MainMenu;
        // The screen is disabled only after the slide finishes, otherwise the exit animation would
        // not be seen.
        DOTween.Sequence().Append(helpScreen.transform.DOLocalMoveY(-3208, 0.1f)).AppendCallback(() => {
            helpScreen.SetActive(false);
        });
    }
}
