/*
 * Fills the FAQ text for the current platform and store, and opens or closes the FAQ screen on top
 * of Help. Show swaps the menu button for a back button, sets the title and disables the
 * navigation drawer. Hide reverses each of those changes and returns CurrentScreen to Help.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class SubcriptionFAQMenuController : Singleton<SubcriptionFAQMenuController> {
    [SerializeField]
    private GameObject screen;
    [SerializeField]
    private string googleFAQ;
    [SerializeField]
    private string appleFAQ;
    [SerializeField]
    private string amazonFAQ;
    [SerializeField]
    private Text faqText;

    private void Start() {
        // Google Play builds and the Windows editor get the Google text, Amazon builds the Amazon
        // text, iOS the Apple text; any other platform keeps the text set in the scene.
        if ((Application.platform == RuntimePlatform.Android && Singleton<AppManager>.Inst.AppState.TargetAndroidStore == AndroidStore.GooglePlay) || Application.platform == RuntimePlatform.WindowsEditor) {
            faqText.text = googleFAQ;
        }
        if (Application.platform == RuntimePlatform.Android && Singleton<AppManager>.Inst.AppState.TargetAndroidStore == AndroidStore.AmazonAppStore) {
            faqText.text = amazonFAQ;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            faqText.text = appleFAQ;
        }
    }

    public void Show() {
        Singleton<AnalyticsManager>.Inst.SendFirstRunInteraction("faq_opened", string.Empty);
        Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.SubscriptionFAQ;
        Singleton<MainMenuController>.Inst.SetTitle("FAQ");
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
