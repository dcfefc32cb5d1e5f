/*
 * On Android only, zeroes both offsets so the RectTransform exactly fills the area its anchors
 * define.
 */
using UnityEngine;

public class TransformChangerOnAndroid : MonoBehaviour {
    private void Start () {
		if (Application.platform == RuntimePlatform.Android) {
            GetComponent<RectTransform>().offsetMax = Vector2.zero;
            GetComponent<RectTransform>().offsetMin = Vector2.zero;
        }
	}
}
