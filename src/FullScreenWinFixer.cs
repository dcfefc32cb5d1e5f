using UnityEngine;

public class FullScreenWinFixer : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(Screen.fullScreen)
		{
			if(Screen.width != Screen.currentResolution.width || Screen.height != Screen.currentResolution.height)
			{
				// Reapplies the current size with full screen on, every frame the sizes differ.
				Screen.SetResolution(Screen.width, Screen.height, true);
			}
		}
	}
}
