/*
 * Keeps the drawer entries highlighted to match where the app is. Start highlights from
 * AppManager's current category, and other code can pass a category or a screen to the overloads.
 * Each matched branch highlights one of the six buttons and sets the other five to Normal, so an
 * earlier highlight never lingers. ShowSettings and ShowHelp only close the drawer.
 */
using UnityEngine;
using MaterialUI;

public class NavigationDrawer : Singleton<NavigationDrawer> 
{
	public NavigationDrawerListButton navDrawerListButtonNew;
	public NavigationDrawerListButton navDrawerListButtonDaily;
	public NavigationDrawerListButton navDrawerListButtonGallery;
	public NavigationDrawerListButton navDrawerListButtonMyWorks;
	public NavigationDrawerListButton navDrawerListButtonSettings;
	public NavigationDrawerListButton navDrawerListButtonHelp;

	public GameObject gMenuButton;
	public GameObject gBackButton;

	public MaterialNavDrawer navDrawer;

	// Use this for initialization
	void Start()
	{
        UpdateHighlight();
	}

	public void UpdateHighlight() {
		// Reads the current category from AppManager's state, so an AppManager must exist in the
		// scene.
		ImageCategoryConfig category = Singleton<AppManager>.Inst.AppState.CurrentCategory;
        UpdateHighlight(category);
	}

	public void UpdateHighlight(ImageCategoryConfig category) {
		// Categories are compared by reference to the four AppState category fields; a category
		// that matches none of them leaves all six buttons as they were.
		if (category == Singleton<AppManager> .Inst.AppState.NewImagesCategory) {
			navDrawerListButtonNew.Highlight ();
			navDrawerListButtonDaily.Normal ();
			navDrawerListButtonGallery.Normal ();
			navDrawerListButtonMyWorks.Normal ();
			navDrawerListButtonSettings.Normal ();
			navDrawerListButtonHelp.Normal ();
		}
		else if (category == Singleton<AppManager> .Inst.AppState.DailyFreeCategory) {
			navDrawerListButtonNew.Normal ();
			navDrawerListButtonDaily.Highlight ();
			navDrawerListButtonGallery.Normal ();
			navDrawerListButtonMyWorks.Normal ();
			navDrawerListButtonSettings.Normal ();
			navDrawerListButtonHelp.Normal ();
		}
		else if (category == Singleton<AppManager> .Inst.AppState.GalleryCategory) {
			navDrawerListButtonNew.Normal ();
			navDrawerListButtonDaily.Normal ();
			navDrawerListButtonGallery.Highlight ();
			navDrawerListButtonMyWorks.Normal ();
			navDrawerListButtonSettings.Normal ();
			navDrawerListButtonHelp.Normal ();
		}
		else if (category == Singleton<AppManager> .Inst.AppState.MyWorksCategory) {
			navDrawerListButtonNew.Normal ();
			navDrawerListButtonDaily.Normal ();
			navDrawerListButtonGallery.Normal ();
			navDrawerListButtonMyWorks.Highlight ();
			navDrawerListButtonSettings.Normal ();
			navDrawerListButtonHelp.Normal ();
		}
	}

	/// <summary>
	/// Only the Settings and Help screens are handled; any other screen value changes nothing.
	/// </summary>
	public void UpdateHighlight(AppStateConfig.AppScreen screen) {
		if (screen == AppStateConfig.AppScreen.Settings) {
			navDrawerListButtonNew.Normal ();
			navDrawerListButtonDaily.Normal ();
			navDrawerListButtonGallery.Normal ();
			navDrawerListButtonMyWorks.Normal ();
			navDrawerListButtonSettings.Highlight ();
			navDrawerListButtonHelp.Normal ();
		}
		else if (screen == AppStateConfig.AppScreen.Help) {
			navDrawerListButtonNew.Normal ();
			navDrawerListButtonDaily.Normal ();
			navDrawerListButtonGallery.Normal ();
			navDrawerListButtonMyWorks.Normal ();
			navDrawerListButtonSettings.Normal ();
			navDrawerListButtonHelp.Highlight ();
		}
	}

	/// <summary>
	/// Only closes the drawer; the highlight is not changed here.
	/// </summary>
	public void ShowSettings(){
		navDrawer.Close ();
	}

	public void ShowHelp(){
		navDrawer.Close ();
	}
}
