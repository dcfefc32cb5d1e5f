/*
 * Wires the attached Button so a click leaves the empty-works view for the gallery: it highlights
 * the gallery drawer entry, sets the title, hides three panels, makes gallery the current category
 * and then reopens the category menu.
 */
using UnityEngine;
using UnityEngine.UI;


public class EmptyWorksButtonController : MonoBehaviour {
	void Start () {
		GetComponent<Button> ().onClick.AddListener (() => OnButtonClick ());
	}

	void OnButtonClick(){
		// set gallery category as current category
		Singleton<NavigationDrawer>.Inst.UpdateHighlight(Singleton<AppManager>.Inst.AppState.GalleryCategory);
		Singleton<MainMenuController>.Inst.SetTitle ("Gallery");
		Singleton<CategoryMenuController>.Inst.Hide ();
		Singleton<SubCategoryMenuController>.Inst.Hide();
		Singleton<EmptyWorksController>.Inst.Hide ();

		// The category is switched before Show runs, so anything Show reads from AppState already
		// sees the gallery.
		Singleton<AppManager>.Inst.AppState.CurrentCategory = Singleton<AppManager>.Inst.AppState.GalleryCategory;

		Singleton<CategoryMenuController>.Inst.Show(null);
	}
}
