/*
 * Main menu back button whose action depends on the current screen. It closes the subscription FAQ
 * or the tutorial. On any other screen it leaves a category's page list and returns to the
 * gallery's category list, restoring the menu button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuBackButtonController : MonoBehaviour
{
     void Start ()
     {
          GetComponent<Button> ().onClick.AddListener (OnButtonClick);
     }

     private void OnButtonClick()
     {
          if (Singleton<AppManager>.Inst.AppState.CurrentScreen == AppStateConfig.AppScreen.SubscriptionFAQ)
          {
               Singleton<SubcriptionFAQMenuController>.Inst.Hide ();
          }
          else if (Singleton<AppManager>.Inst.AppState.CurrentScreen == AppStateConfig.AppScreen.Tutorial)
          {
               Singleton<TutorialMenuController>.Inst.Hide ();
          } 
          else
          {
               Singleton<MainMenuController>.Inst.gBackButton.SetActive (false);
               Singleton<MainMenuController>.Inst.gMenuButton.SetActive (true);

               // Show is given the category being left; swapping this line with the next one would
               // pass Gallery instead.
               Singleton<CategoryMenuController>.Inst.Show (Singleton<AppManager> .Inst.AppState.CurrentCategory);
               Singleton<AppManager>.Inst.AppState.CurrentCategory = Singleton<AppManager>.Inst.AppState.GalleryCategory;
               Singleton<SubCategoryMenuController>.Inst.Hide ();
               Singleton<MainMenuController>.Inst.SetTitle ( "Gallery" );
          }
     }
}
