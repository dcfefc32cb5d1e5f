/*
 * Drawer button for the Daily Free category. A click closes the drawer, highlights Daily Free,
 * sets the title, and hides settings and help; the other menus are hidden only when Daily Free is
 * not already current. Execute runs after the drawer's animation time. When the category still
 * differs, it makes Daily Free current and shows its page list, or shows the daily-free popup when
 * that list is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyFreeButtonController : MonoBehaviour
{
     void Start()
     {
          GetComponent<Button> ().onClick.AddListener (OnButtonClick);
     }

     private void OnButtonClick()
     {
          Singleton<NavigationDrawer>.Inst.navDrawer.Close();

          // Invoke finds Execute by its name at run time, so the method must keep that exact name.
          Invoke ("Execute", Singleton<NavigationDrawer>.Inst.navDrawer.animationDuration);
          Singleton<NavigationDrawer>.Inst.UpdateHighlight ( Singleton<AppManager>.Inst.AppState.DailyFreeCategory);

          Singleton<MainMenuController> .Inst.SetTitle ( "Daily Free" );
          Singleton<SettingsMenuController>.Inst.Hide ();
          Singleton<HelpMenuController>.Inst.Hide ();

          // Both this check and the one in Execute read CurrentCategory before it changes, so
          // reopening Daily Free while it is current leaves the visible menus as they are.
          if (Singleton<AppManager> .Inst.AppState.CurrentCategory != Singleton<AppManager> .Inst.AppState.DailyFreeCategory)
          {
               Singleton<CategoryMenuController>.Inst.Hide ();
               Singleton<SubCategoryMenuController>.Inst.Hide ();
               Singleton<EmptyWorksController>.Inst.Hide ();
          }
     }

     private void Execute()
     {
          if (Singleton<AppManager> .Inst.AppState.CurrentCategory != Singleton<AppManager> .Inst.AppState.DailyFreeCategory)
          {
               Singleton<AppManager> .Inst.AppState.CurrentCategory = Singleton<AppManager> .Inst.AppState.DailyFreeCategory;
               Singleton<AnalyticsManager> .Inst.SendFirstRunInteraction ("daily_free_opened", string.Empty);

               if (Singleton<AppManager> .Inst.AppState.DailyFreeCategory .PageConfigList.Count > 0)
               {
                   Singleton<SubCategoryMenuController> .Inst.Show ();
               } else
               {
                    Singleton<DailyFreePopUpController>.Inst.Show(true);
               }
          }
     }
}
