/*
 * Snaps a horizontal ScrollRect to evenly spaced pages and tracks which page is showing.
 * OnBeginDrag turns off the easing in Update. OnEndDrag picks the nearest page, or one page
 * further in the drag direction for a quick flick, and turns easing back on. Update then eases
 * horizontalNormalizedPosition toward that target, updates CurrentScreenIndex when close, and
 * fires OnPaletteFixed once per settle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollRectSnapHelperHorizontal : MonoBehaviour, IEndDragHandler, IBeginDragHandler {
    public int NumberOfScreens = 3;
    [Tooltip("How fast does it tween to next page when Flick gesture is detected")]
    public float ThrowSpeed = 5f;
    [Tooltip("Percent scroll needs to be moved to detect Flick gesture")]
    public float FlickPercentThreshold = 0.05f;
    [Tooltip("Maximum time length from drag begin to drag end to clasify as a Flick gesture")]
    public float FlickTimeThreshold = 0.2f;
    public bool canAnimate = true;
    private float screenStep;
    private float desiredScreenPos;
    private float dragStartPos;
    private float vDragStartPos;
    private float flickStartTimeStamp;
    private ScrollRect scrollRect;
    [SerializeField]
    private int currentScreenIndex;
    public bool paletteFixed;
    public bool fixedPerfect;
    public System.Action OnPaletteFixed;

    public int CurrentScreenIndex {
        get {
            return currentScreenIndex;
        }
    }

    public float DesiredScreenPos {
        get {
            return desiredScreenPos;
        }
        set {
            desiredScreenPos = value;
        }
    }

    private void Start() {
        scrollRect = GetComponent<ScrollRect>();
        desiredScreenPos = scrollRect.horizontalNormalizedPosition;
    }

    private void Update() {
        // Pages sit at multiples of screenStep in normalized position; with 3 screens the step is
        // 0.5, giving pages at 0, 0.5 and 1.
        screenStep = 1f / (NumberOfScreens - 1);
        if (canAnimate) {
            // Each frame covers the fraction Time.deltaTime * ThrowSpeed of the remaining
            // distance, about 0.083 at 60 fps with speed 5, so the easing depends on frame rate.
            scrollRect.horizontalNormalizedPosition =
                    Mathf.Lerp(scrollRect.horizontalNormalizedPosition, desiredScreenPos, Time.deltaTime * ThrowSpeed);
            if (Mathf.Abs(scrollRect.horizontalNormalizedPosition - desiredScreenPos) < 0.01f) {
                // The index is only updated near the target; at 0.495 with step 0.5, 0.99 rounds
                // to page 1.
                currentScreenIndex = (int)Mathf.Round(scrollRect.horizontalNormalizedPosition / screenStep);
            }
            if (Mathf.Abs(scrollRect.horizontalNormalizedPosition - desiredScreenPos) < 0.005f) {
                // paletteFixed limits the callback to once per settle; it is reset only while a
                // drag has canAnimate turned off.
                if (OnPaletteFixed != null && !paletteFixed) {
                    OnPaletteFixed();
                }
                paletteFixed = true;
            }
        }
        else {
            paletteFixed = false;
        }
        if (scrollRect.horizontalNormalizedPosition == desiredScreenPos) {
            fixedPerfect = true;
        }
        else {
            fixedPerfect = false;
        }
    }

    public void OnBeginDrag(PointerEventData data) {
        //Animations shut down while we are dragging it.
        canAnimate = false;
        dragStartPos = scrollRect.horizontalNormalizedPosition;
        flickStartTimeStamp = Time.time;
    }

    public void OnEndDrag(PointerEventData data) {
        // Rounds to the nearest page; releasing at 0.56 with step 0.5 gives 0.5.
        desiredScreenPos = Mathf.Round(scrollRect.horizontalNormalizedPosition / screenStep) * screenStep;
        //Detect when flick gesture was performed
        if (Time.time - flickStartTimeStamp < FlickTimeThreshold &&
            Mathf.Abs(scrollRect.horizontalNormalizedPosition - dragStartPos) > FlickPercentThreshold) {
            // A flick adds one more step in the drag direction, clamped to 0..1; starting at 0.5
            // and releasing at 0.56 within 0.2 s goes past the rounded 0.5 to 1.
            desiredScreenPos = Mathf.Clamp01(desiredScreenPos + screenStep *
                Mathf.Sign(scrollRect.horizontalNormalizedPosition - dragStartPos));
        }
        //Animations turned back on. Helper will turn into action
        canAnimate = true;
    }
}
