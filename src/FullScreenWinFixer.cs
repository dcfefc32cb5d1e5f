using UnityEngine;

public class FullScreenWinFixer : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(Screen.fullScreen)
		{
			if(Screen.width != Screen.currentResolution.width || Screen.height != Screen.currentResolution.height)
			{
				// Sets the window to the display's resolution, with full screen on.
				Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
			}
		}
	}
}
