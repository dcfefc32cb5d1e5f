/*
 * Handles the back button on the palettes screen, reachable as a singleton; a click asks the
 * coloring screens controller to hide the palettes screen.
 */
using PaintCraft.Controllers;
using UnityEngine;
using UnityEngine.UI;

public class PaletteScreenBackButtonController : Singleton<PaletteScreenBackButtonController>
{
     void Start ()
     {
          GetComponent<Button> ().onClick.AddListener (OnButtonClick);
     }

     public void OnButtonClick()
     {
          Singleton<ColoringPageScreensController>.Inst.HidePalettesScreen();
     }
}
