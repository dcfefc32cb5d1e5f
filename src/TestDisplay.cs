/*
 * Draws the data string as an on-screen label on each OnGUI pass, 200 pixels from the top, sized
 * to 2% of the screen height.
 */
using UnityEngine.UI;
using UnityEngine;

public class TestDisplay : Singleton<TestDisplay> {
	public string data = string.Empty;

	void OnGUI () {
		int w = Screen.width, h = Screen.height;
		GUIStyle style = new GUIStyle();
		Rect rect = new Rect(0, 200, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		// Integer division: a 1920-pixel-high screen gives 38.
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
		GUI.Label(rect, data, style);
	}
}
