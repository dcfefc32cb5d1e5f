/*
 * Drawer button for the New images category. A click closes the drawer, highlights the category,
 * sets the title to "New!", and hides settings and help, hiding the other menus only if the
 * category is not current. After the drawer's animation time, Execute makes it current, logs the
 * first-run interaction, and shows its page list.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewImagesButtonController : MonoBehaviour
{
     void Start()
     {
          GetComponent<Button> ().onClick.AddListener (OnButtonClick);
     }

     private void OnButtonClick()
     {
          Singleton<NavigationDrawer>.Inst.navDrawer.Close();

          Invoke ("Execute", Singleton<NavigationDrawer> .Inst.navDrawer.animationDuration);
          Singleton<NavigationDrawer>.Inst.UpdateHighlight ( Singleton<AppManager>.Inst.AppState.NewImagesCategory);

          Singleton<MainMenuController> .Inst.SetTitle ( "New!" );
          Singleton<SettingsMenuController>.Inst.Hide ();
          Singleton<HelpMenuController>.Inst.Hide ();

          if (Singleton<AppManager> .Inst.AppState.CurrentCategory != Singleton<AppManager> .Inst.AppState.NewImagesCategory)
          {
               Singleton<CategoryMenuController>.Inst.Hide ();
               Singleton<SubCategoryMenuController>.Inst.Hide ();
               Singleton<EmptyWorksController>.Inst.Hide ();
          }
     }

     private void Execute()
     {
          if (Singleton<AppManager> .Inst.AppState.CurrentCategory != Singleton<AppManager> .Inst.AppState.NewImagesCategory)
          {
               Singleton<AppManager> .Inst.AppState.CurrentCategory = Singleton<AppManager> .Inst.AppState.NewImagesCategory;
               Singleton<AnalyticsManager> .Inst.SendFirstRunInteraction ("new_images_category_opened", string.Empty);
               // Unlike Daily Free, the page list is shown even if the category has no pages.
               Singleton<SubCategoryMenuController> .Inst.Show ();
          }
     }
}
