/*
 * Moves the panel vertically once at Start by half the difference between the bottom and top bar
 * heights, so it sits centred between them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageReviewPanelController : MonoBehaviour
{
	public Canvas UICanvas;
	public float topPanelHeightInPixel;
	public float bottomPanelHeight;
	void Start() {
		float bottomPanelHeight = this.bottomPanelHeight * UICanvas.scaleFactor;
		float topPanelHeight = this.topPanelHeightInPixel * ( Screen.dpi / 160f );
		// The height cancels out, so this is 1 / localScale.x.
		float designedToCanvasRatio = UICanvas.GetComponent<RectTransform>().rect.height / UICanvas.transform.localScale.x / UICanvas.GetComponent<RectTransform>().rect.height;
		// Example: bottom 100 at scaleFactor 2 gives 200, top 56 at 320 dpi gives 112, and scale 2
		// gives a ratio of 0.5, so y = 88 * 0.5 * 0.5 = 22.
		transform.GetComponent<RectTransform>().localPosition = new Vector3( 0, ( bottomPanelHeight - topPanelHeight ) * 0.5f * designedToCanvasRatio );
	}
}
