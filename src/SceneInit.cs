/*
 * Brings shared app state in line with the scene that has just loaded and opens the matching
 * menus. Awake sets the frame rate, frees unused assets, forces a garbage collection, then sets
 * the current screen, category and pop-up on AppManager according to the scene name. Start runs
 * after that and uses the category chosen in Awake to pick which main-menu controller to show. It
 * then decides whether to show the daily free pop-up.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class SceneInit : MonoBehaviour {
	void Awake () {
		Application.targetFrameRate = 60;
		Resources.UnloadUnusedAssets ();
		GC.Collect ();
		UpdateAppState ();
	}

	private void UpdateAppState () {
		switch (SceneManager.GetActiveScene ().name) {
			case SceneManagerCA.splashSceneName:
				Singleton<AppManager>.Inst.AppState.CurrentCategory = null;
				break;
			case SceneManagerCA.mainMenuSceneName:
				// CurrentScreen still holds the previous scene's screen here, so this check must
				// come before the next line overwrites it. It is true only when returning from
				// coloring.
				if (Singleton<AppManager>.Inst.AppState.CurrentScreen == AppStateConfig.AppScreen.Coloring && !Singleton<AppManager>.Inst.AppState.IsVIPEnabled) {
					Singleton<AD>.Inst.ShowInterstitial ();
				}
				Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.MainMenu;
				// Because a null category is defaulted to the gallery here, Start's final else
				// branch never gets a null category. If the gallery itself were null, the gallery
				// branch would match first.
				if (Singleton<AppManager>.Inst.AppState.CurrentCategory == null) {
					Singleton<AppManager>.Inst.AppState.CurrentCategory = Singleton<AppManager>.Inst.AppState.GalleryCategory;
				}
				if (Singleton<AppManager>.Inst.AppState.CurrentCategory == Singleton<AppManager>.Inst.AppState.MyWorksCategory) {
					Singleton<MyWorksButtonController>.Inst.Execute ();
				}
				break;
			case SceneManagerCA.coloringSceneName:
				Singleton<AppManager>.Inst.AppState.CurrentScreen = AppStateConfig.AppScreen.Coloring;
				if (!Singleton<AppManager>.Inst.AppState.IsVIPEnabled) {
					Singleton<AD>.Inst.RequestInterstitial ();
				}
				break;
		}

		// This reset runs for every scene, including names no case matches.
		Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.None;
	}

	void Start () {
		if (SceneManager.GetActiveScene ().name == SceneManagerCA.mainMenuSceneName) {
			if (Singleton<AppManager>.Inst.AppState.CurrentCategory == Singleton<AppManager>.Inst.AppState.NewImagesCategory) {
				// Invoke calls the named method after a 0.1 second delay. The string must match a
				// method on that component.
				Singleton<NavigationDrawer>.Inst.Invoke ("UpdateHighlight", 0.1f);
				Singleton<SubCategoryMenuController>.Inst.Show ();
			} else if (Singleton<AppManager>.Inst.AppState.CurrentCategory == Singleton<AppManager>.Inst.AppState.DailyFreeCategory) {
				Singleton<NavigationDrawer>.Inst.Invoke ("UpdateHighlight", 0.1f);
				Singleton<SubCategoryMenuController>.Inst.Show ();
			} else if (Singleton<AppManager>.Inst.AppState.CurrentCategory == Singleton<AppManager>.Inst.AppState.MyWorksCategory) {
				Singleton<NavigationDrawer>.Inst.Invoke ("UpdateHighlight", 0.1f);
				Singleton<SubCategoryMenuController>.Inst.Show ();
			} else if (Singleton<AppManager>.Inst.AppState.CurrentCategory == Singleton<AppManager>.Inst.AppState.GalleryCategory) {
				Singleton<CategoryMenuController>.Inst.Invoke ("Create", 0.1f);
			} else {
				Singleton<MainMenuController>.Inst.SetTitle (UppercaseFirst (Singleton<AppManager>.Inst.AppState.CurrentCategory.Name.ToLower ()));
				Singleton<MainMenuController>.Inst.gMenuButton.SetActive (false);
				Singleton<MainMenuController>.Inst.gBackButton.SetActive (true);
				Singleton<SubCategoryMenuController>.Inst.Show ();
			}
		}

		// Setting this flag on reaching coloring is what later lets the daily free pop-up check
		// pass on a main-menu visit.
		if (Singleton<AppManager>.Inst.AppState.CurrentScreen == AppStateConfig.AppScreen.Coloring) {
			Singleton<AppManager>.Inst.ColoringPageWasOpenedSinceInstall = true;
		}

		// All four conditions hold only on the main menu, after a coloring page has been opened,
		// while the daily free pop-up's first-opening status is still false.
		bool showDailyFreePopup = SceneManager.GetActiveScene ().name == SceneManagerCA.mainMenuSceneName
		&& Singleton<AppManager>.Inst.AppState.CurrentScreen == AppStateConfig.AppScreen.MainMenu
		&& Singleton<AppManager>.Inst.ColoringPageWasOpenedSinceInstall
		&& !Singleton<AppManager>.Inst.DailyFreePopUpFirstOpeningStatus;

		if (showDailyFreePopup) {
			Singleton<DailyFreePopUpController>.Inst.Show (true);
		}
	}

	/// <summary>
	/// Capitalizes only the first character. The caller lowercases first, so ANIMALS becomes
	/// Animals. Null or empty input returns an empty string instead of failing on a[0].
	/// </summary>
	string UppercaseFirst (string s) {
		if (string.IsNullOrEmpty (s)) {
			return string.Empty;
		}
		var a = s.ToCharArray ();
		a[0] = char.ToUpper (a[0]);
		return new string (a);
	}
}
