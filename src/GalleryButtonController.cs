/*
 * Drawer button for the Gallery. A click closes the drawer, highlights Gallery, sets the title,
 * and hides settings and help; the category, subcategory and empty-works views are hidden only if
 * Gallery is not current. After the drawer's animation time, Execute makes Gallery current and
 * shows the category list when it was not already current.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalleryButtonController : MonoBehaviour
{
     void Start()
     {
          GetComponent<Button> ().onClick.AddListener (OnButtonClick);
     }

     private void OnButtonClick()
     {
          Singleton<NavigationDrawer>.Inst.navDrawer.Close();

          Invoke ("Execute", Singleton<NavigationDrawer>.Inst.navDrawer.animationDuration);
          Singleton<NavigationDrawer>.Inst.UpdateHighlight ( Singleton<AppManager>.Inst.AppState.GalleryCategory );

          Singleton<MainMenuController> .Inst.SetTitle ( "Gallery" );
          Singleton<SettingsMenuController>.Inst.Hide ();
          Singleton<HelpMenuController>.Inst.Hide ();

          if (Singleton<AppManager> .Inst.AppState.CurrentCategory != Singleton<AppManager> .Inst.AppState.GalleryCategory)
          {
               Singleton<CategoryMenuController>.Inst.Hide();
               Singleton<SubCategoryMenuController>.Inst.Hide ();
               Singleton<EmptyWorksController>.Inst.Hide ();
          }
     }

     private void Execute()
     {
          if (Singleton<AppManager> .Inst.AppState.CurrentCategory != Singleton<AppManager> .Inst.AppState.GalleryCategory)
          {
               Singleton<AppManager> .Inst.AppState.CurrentCategory = Singleton<AppManager> .Inst.AppState.GalleryCategory;
               Singleton<AnalyticsManager> .Inst.SendFirstRunInteraction ("gallery_opened", string.Empty);
               // Passes null here, whereas the main menu back button passes the category being
               // left.
               Singleton<CategoryMenuController>.Inst.Show (null);
          }
     }
}
