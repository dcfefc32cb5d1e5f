/*
 * Holds a content reference only; the attributes make Unity add a ScrollRect and a RectMask2D to
 * the same object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
[RequireComponent(typeof(RectMask2D))]
public class SliderButtonsAspectRatioController : MonoBehaviour {
    [SerializeField]
    private RectTransform content;
}
