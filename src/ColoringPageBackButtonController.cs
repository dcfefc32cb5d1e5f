/*
 * Handles the back button on the coloring page. It shows the loading screen, then a coroutine
 * waits a frame, saves the canvas to disk, waits another frame, and loads the main menu with true.
 */
using System.Collections;
using PaintCraft.Controllers;
using UnityEngine;
using UnityEngine.UI;

public class ColoringPageBackButtonController : Singleton<ColoringPageBackButtonController>
{
     void Start ()
     {
          GetComponent<Button> ().onClick.AddListener (OnButtonClick);
     }

     public void OnButtonClick()
     {
          Singleton<LoadingScreen>.Inst.Show ();
          StartCoroutine ("ExecuteAfterYield");
     }
     
     IEnumerator ExecuteAfterYield()
     {
          yield return null;

          Singleton<CanvasController>.Inst.SaveChangesToDiskImmediately();

          yield return null;

          Singleton<SceneManagerCA>.Inst.LoadMainMenu(true);
     }
}
