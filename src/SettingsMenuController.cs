/*
 * Shows and hides the settings screen by sliding it vertically with DOTween and updating shared
 * app state and navigation. Each time the object is enabled, OnEnable shows either the
 * premium-active or the premium-inactive block based on IsVIPEnabled. Hide updates CurrentScreen
 * at once but deactivates the screen only after its slide-out ends.
 */
using DG.Tweening;
using UnityEngine;

public class SettingsMenuController : Singleton<SettingsMenuController> {
    [SerializeField]
    private GameObject settingsScreen;
    [SerializeField]
    private GameObject premiumIsActiveBlock;
    [SerializeField]
    private GameObject premiumNotActiveBlock;

    private void OnEnable() {
        premiumIsActiveBlock.SetActive(Singleton<AppManager>.Inst.AppState.IsVIPEnabled);
        premiumNotActiveBlock.SetActive(!Singleton<AppManager>.Inst.AppState.IsVIPEnabled);
    }

    public void ShowWithDelay() {
        // Invoke calls Show by name after half a second.
        Invoke("Show", 0.5f);
    }

    public void Show() {
        Singleton<HelpMenuController>.Inst.Hide();
        Singleton<AnalyticsManager>.Inst.SendFirstRunInteraction("settings_opened", string.Empty);
        Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.Settings;
        Singleton<NavigationDrawer>.Inst.UpdateHighlight(AppStateConfig.AppScreen.Settings);
        Singleton<MainMenuController>.Inst.SetTitle("Settings");
        settingsScreen.SetActive(true);
        DOTween.Sequence().Append(settingsScreen.transform.DOLocalMoveY(0, 0.1f));
    }

    public void Hide() {
        Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.MainMenu;
        // Moves the screen to y -3208 over 0.1 s and deactivates it in the sequence callback, so
        // it stays visible during the slide.
        DOTween.Sequence().Append(settingsScreen.transform.DOLocalMoveY(-3208, 0.1f)).AppendCallback(() => {
            settingsScreen.SetActive(false);
        });
    }
}
