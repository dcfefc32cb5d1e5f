/*
 * Animates the reset pop-up in and out by scaling one transform and fading a background image, and
 * records it in AppState.CurrentPopUp. Start captures the background's scene color, makes it
 * transparent and hides both objects. Show and Hide both go through Scale, which restarts the
 * single DoScale coroutine. The pop-up state becomes Reset as soon as Show runs but returns to
 * None only after the hide animation finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResetPopUpController : Singleton<ResetPopUpController> {
    [SerializeField]
    private Transform scaleObject;
    [SerializeField]
    private Image background;
    [SerializeField]
    private float scaleSpeed = 1;
    private float scaleTarget;
    /// <summary>
    /// Background color from the scene, captured in Start; its alpha is the shade Show fades up to.
    /// </summary>
    private Color initialColor;

    private void Start() {
        initialColor = background.color;
        background.color = new Color(background.color.r,
                background.color.g,
                background.color.b,
                0);
        // Raycasts stay off while hidden so the transparent background does not block touches.
        background.raycastTarget = false;
        scaleObject.localScale = Vector3.zero;
        scaleObject.gameObject.SetActive(false);
        background.gameObject.SetActive(false);
    }

    public void Show() {
        scaleObject.gameObject.SetActive(true);
        background.gameObject.SetActive(true);
        Scale(1, initialColor.a, true);
        background.raycastTarget = true;
        Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.Reset;
    }

    public void Hide() {
        Scale(0, 0, false);
    }

    private void Scale(float scaleTarget, float shadeTarget, bool up) {
        // Stopping first keeps a show and a hide from animating the same object at once.
        StopAllCoroutines();
        StartCoroutine(DoScale(scaleObject, scaleTarget, shadeTarget, scaleSpeed, up));
    }

    private IEnumerator DoScale(Transform scaleObject, float scaleTarget, float shadeTarget, float scaleSpeed, bool up) {
        float startScale = scaleObject.localScale.x;
        float startShade = background.color.a;
        float startTime = Time.time;
        float t = Time.time;
        // Mathf.Lerp clamps its factor to 1, so after 1 / scaleSpeed seconds (1 s at the default
        // speed) the scale equals the target exactly and the loop ends; if it already starts at
        // the target, the loop never runs.
        while (scaleObject.localScale.x != scaleTarget) {
            float scale = Mathf.Lerp(startScale, scaleTarget, (t - startTime) * scaleSpeed);
            float shade = Mathf.Lerp(startShade, shadeTarget, (t - startTime) * scaleSpeed);
            scaleObject.localScale = new Vector3(scale, scale, scale);
            background.color = new Color(background.color.r,
                    background.color.g,
                    background.color.b,
                    shade);
            t = Time.time;
            yield return null;
        }
        // Only a hide deactivates the objects and clears CurrentPopUp, and only after the shrink
        // completes.
        if (!up) {
            background.raycastTarget = false;
            scaleObject.gameObject.SetActive(false);
            background.gameObject.SetActive(false);
            Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.None;
        }
    }
}
