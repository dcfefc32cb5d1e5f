using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Pop-up asking for a store rating. Each answer saves the rate-us status and the time before the
/// next prompt, which RateUsManager reads on later runs.
/// </summary>
public class RateUsPopUpController : MonoBehaviour {
    [SerializeField]
    private Transform scaleObject;
    [SerializeField]
    private Image background;
    [SerializeField]
    private string appAndroidUrl;
    [SerializeField]
    private string appAmazonUrl;
    [SerializeField]
    private string appIOSUrl;
    [SerializeField]
    private float scaleSpeed = 3;
    private Color initialColor;

    /// <summary>
    /// RateUsManager instantiates the prefab in its Awake and may show it in its Start, so the
    /// hidden state is set up here, before any Show.
    /// </summary>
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

    public void Show() {
        // Only one pop-up at a time; the prompt waits for a later run if another is open.
        if (Singleton<AppManager>.Inst.AppState.CurrentPopUp != AppStateConfig.PopUp.None) {
            return;
        }
        scaleObject.gameObject.SetActive(true);
        background.gameObject.SetActive(true);
        Scale(1, initialColor.a, true);
        background.raycastTarget = true;
        Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.RateUs;
    }

    public void Hide() {
        Scale(0, 0, false);
        Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.None;
    }

    /// <summary>
    /// Rating is a final answer (status 2) with the same timeout as the native review prompt.
    /// </summary>
    public void Rate() {
        OpenStorePage();
        Singleton<PlayerPrefsManager>.Inst.SaveRateUsStatus(2);
        Singleton<PlayerPrefsManager>.Inst.SaveNextRateUsTime(DateTime.UtcNow.AddSeconds(Singleton<AppManager>.Inst.AppState.RateUsNativeReviewTimeoutInSec));
        Hide();
    }

    public void Later() {
        Singleton<PlayerPrefsManager>.Inst.SaveRateUsStatus(1);
        Singleton<PlayerPrefsManager>.Inst.SaveNextRateUsTime(DateTime.UtcNow.AddSeconds(Singleton<AppManager>.Inst.AppState.RateUsLaterTimeoutInSec));
        Hide();
    }

    public void No() {
        Singleton<PlayerPrefsManager>.Inst.SaveRateUsStatus(2);
        Singleton<PlayerPrefsManager>.Inst.SaveNextRateUsTime(DateTime.UtcNow.AddSeconds(Singleton<AppManager>.Inst.AppState.RateUsNoTimeoutInSec));
        Hide();
    }

    /// <summary>
    /// The page is picked as OpenAppOrURLButtonController picks it; other platforms and Android
    /// stores have no store page, so nothing opens there.
    /// </summary>
    private void OpenStorePage() {
        if (Application.platform == RuntimePlatform.Android) {
            if (Singleton<AppManager>.Inst.AppState.TargetAndroidStore == AndroidStore.GooglePlay) {
                Application.OpenURL(appAndroidUrl);
            }
            else if (Singleton<AppManager>.Inst.AppState.TargetAndroidStore == AndroidStore.AmazonAppStore) {
                Application.OpenURL(appAmazonUrl);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            Application.OpenURL(appIOSUrl);
        }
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
        }
    }
}
