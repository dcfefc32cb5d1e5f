/*
 * Scales the object uniformly by 0.5625 divided by the parent's width-to-height aspect, and also
 * runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RatioScale : MonoBehaviour {
	[SerializeField]
	private RectTransform parent;

	private const float defaultRatio = 0.5625f;

	private float ratio;

	void Start () {
		UpdateScale ();
	}

	void UpdateScale(){
		if (parent == null) {
			parent = GetComponentInParent<Canvas> ().GetComponent<RectTransform> ();
		}
		if (parent.rect.height != 0) {
			if (parent.rect.width / parent.rect.height != 0) {
				// Example: a 1080 by 2160 parent has an aspect of 0.5, which gives a scale of
				// 1.125. At zero height, ratio keeps its last value, which starts at 0.
				ratio = defaultRatio / (parent.rect.width / parent.rect.height);
			}
		}
		transform.localScale = new Vector3 (ratio, ratio, ratio);
	}
}
