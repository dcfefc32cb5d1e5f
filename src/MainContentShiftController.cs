/*
 * Sets the top offset once at Start, scaling offset by the scroll canvas height over the material
 * canvas height.
 */
using UnityEngine;

public class MainContentShiftController : MonoBehaviour
{
	public RectTransform recMaterialCanvas;
	public RectTransform recScrollCanvas;
	public float offset = 80;
	void Start()
	{
		// Example: offset 80 with heights 1280 and 1920 gives -120.
		transform.GetComponent<RectTransform>().offsetMax = new Vector2(transform.GetComponent<RectTransform>().offsetMax.x, (-offset / recMaterialCanvas.rect.height) * recScrollCanvas.rect.height );
	}
}
