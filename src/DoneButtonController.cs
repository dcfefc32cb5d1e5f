/*
 * Handles the Done button on the coloring page: it shows the loading screen, then 0.1 s later has
 * the canvas controller save changes and enable the done menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoneButtonController : MonoBehaviour
{
     void Start ()
     {
         GetComponent<Button> ().onClick.AddListener (OnButtonClick);
     }

     private void OnButtonClick()
     {
         Singleton<LoadingScreen>.Inst.Show();

         Invoke("ExecuteAfterYield", 0.1f);
     }

     private void ExecuteAfterYield()
     {
         Singleton<PaintCraft.Controllers.CanvasController>.Inst.SaveChangesAndEnableDoneMenu();
     }
}
