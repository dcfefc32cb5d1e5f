using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pop-up offering a premium palette for the current page by watching a rewarded video, with a
/// countdown while the next reward is on cooldown, or with premium.
/// </summary>
public class PalettePopUpController : Singleton<PalettePopUpController> {
    [SerializeField]
    private Transform scaleObject;
    [SerializeField]
    private Image background;
    [SerializeField]
    private Text paletteName;
    /// <summary>
    /// Shows the palette's first colours, one image each; images beyond its colours are hidden.
    /// </summary>
    [SerializeField]
    private List<Image> colorPreviews;
    [SerializeField]
    private GameObject activeGameobject;
    [SerializeField]
    private GameObject notActiveGameobject;
    [SerializeField]
    private Text timerText;
    [SerializeField]
    private float scaleSpeed = 3;
    private Color initialColor;
    private bool active;
    private bool requestIsMade;

    private void Awake() {
        initialColor = background.color;
        background.color = new Color(background.color.r,
                background.color.g,
                background.color.b,
                0);
        background.raycastTarget = false;
        scaleObject.localScale = Vector3.zero;
        scaleObject.gameObject.SetActive(false);
    }

    /// <summary>
    /// The palette to unlock is PalettesScreenController.PickedPalette, set before this is called;
    /// the one given here is only shown.
    /// </summary>
    public void Show(PaletteConfig palette) {
        // Only one pop-up at a time; a request while another is open is ignored.
        if (Singleton<AppManager>.Inst.AppState.CurrentPopUp != AppStateConfig.PopUp.None) {
            return;
        }
        scaleObject.gameObject.SetActive(true);
        background.gameObject.SetActive(true);
        active = true;
        paletteName.text = palette.Name;
        UILocalizeText localizeText = paletteName.GetComponent<UILocalizeText>();
        if (localizeText != null) {
            localizeText.UpdateTranslation();
        }
        for (int i = 0; i < colorPreviews.Count; i++) {
            colorPreviews[i].gameObject.SetActive(i < palette.Colors.Count);
            if (i < palette.Colors.Count) {
                colorPreviews[i].color = palette.Colors[i];
            }
        }
        Scale(1, initialColor.a, true);
        background.raycastTarget = true;
        Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.UnlockPalette;
    }

    /// <summary>
    /// While open, toggles between the watch button and the countdown each frame, based on the
    /// shared palette unlock time.
    /// </summary>
    private void Update() {
        if (active) {
            if (DateTime.UtcNow > Singleton<AppManager>.Inst.PaletteUnlockTime) {
                activeGameobject.SetActive(true);
                notActiveGameobject.SetActive(false);
                // Reset so the next cooldown can again make one early ad request.
                requestIsMade = false;
            }
            else {
                activeGameobject.SetActive(false);
                notActiveGameobject.SetActive(true);
                var delta = Singleton<AppManager>.Inst.PaletteUnlockTime - DateTime.UtcNow;
                // Hours only, as on the artwork pop-up; a cooldown of a day or more drops the days.
                string hoursString = delta.Hours < 10 ? "0" + delta.Hours.ToString() : delta.Hours.ToString();
                string minuteString = delta.Minutes < 10 ? "0" + delta.Minutes.ToString() : delta.Minutes.ToString();
                string secondString = delta.Seconds < 10 ? "0" + delta.Seconds.ToString() : delta.Seconds.ToString();
                timerText.text = hoursString + ":" + minuteString + ":" + secondString;
                // requestIsMade keeps this to one request per cooldown, so a video is ready when
                // the countdown ends.
                if (!requestIsMade && delta.Seconds < 10) {
                    Singleton<AD>.Inst.RequestRewardBasedVideo();
                    requestIsMade = true;
                }
            }
        }
    }

    /// <summary>
    /// CurrentPopUp is released at once, so the premium pop-up may open while this one shrinks.
    /// </summary>
    public void Hide() {
        active = false;
        Scale(0, 0, false);
        Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.None;
    }

    public void ShowPremium() {
        Hide();
        Singleton<PremiumPopUpController>.Inst.Show();
    }

    private void Scale(float scaleTarget, float shadeTarget, bool up) {
        StopAllCoroutines();
        StartCoroutine(DoScale(scaleObject, scaleTarget, shadeTarget, scaleSpeed, up));
    }

    private IEnumerator DoScale(Transform scaleObject, float scaleTarget, float shadeTarget, float scaleSpeed, bool up) {
        float startScale = scaleObject.localScale.x;
        float startShade = background.color.a;
        float startTime = Time.time;
        float t = Time.time;
        // Ends when Lerp clamps to the target; with scaleSpeed 3 that is about a third of a
        // second.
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
        if (!up) {
            background.raycastTarget = false;
            scaleObject.gameObject.SetActive(false);
            // A fresh rewarded video is requested each time the pop-up finishes closing.
            Singleton<AD>.Inst.RequestRewardBasedVideo();
        }
    }
}
