using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Pop-up offering the week, month and year subscriptions and a restore. PremiumManager picks one
/// of two prefabs by the split-test group; both carry this class.
/// </summary>
public class PremiumPopUpController : Singleton<PremiumPopUpController> {
    [SerializeField]
    private Transform scaleObject;
    [SerializeField]
    private Image background;
    [SerializeField]
    private float scaleSpeed = 3;
    private Color initialColor;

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
        // Only one pop-up at a time; a request while another is open is ignored.
        if (Singleton<AppManager>.Inst.AppState.CurrentPopUp != AppStateConfig.PopUp.None) {
            return;
        }
        scaleObject.gameObject.SetActive(true);
        background.gameObject.SetActive(true);
        Scale(1, initialColor.a, true);
        background.raycastTarget = true;
        Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.Premium;
    }

    /// <summary>
    /// CurrentPopUp is released at once, so another pop-up may open while this one shrinks.
    /// </summary>
    public void Hide() {
        Scale(0, 0, false);
        Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.None;
    }

    public void BuyWeekSubscription() {
        Buy(IAPManager.kProductIDSubscription1, IAPManager.kProductAmazonIDSubscriptionChild1);
    }

    public void BuyMonthSubscription() {
        Buy(IAPManager.kProductIDSubscription2, IAPManager.kProductAmazonIDSubscriptionChild2);
    }

    public void BuyYearSubscription() {
        Buy(IAPManager.kProductIDSubscription3, IAPManager.kProductAmazonIDSubscriptionChild3);
    }

    /// <summary>
    /// No loading screen here: a restore that finds nothing to restore would leave it up.
    /// </summary>
    public void RestorePurchases() {
        Singleton<IAPManager>.Inst.RestorePurchases();
    }

    /// <summary>
    /// The pop-up stays open during a purchase: IAPManager shows the loading screen, hides it on a
    /// failure and reloads the scene on success.
    /// </summary>
    private void Buy(string productId, string amazonProductId) {
        // Amazon sells the subscriptions under its own child ids.
        if (Singleton<AppManager>.Inst.AppState.TargetAndroidStore == AndroidStore.AmazonAppStore) {
            Singleton<IAPManager>.Inst.BuyProductID(amazonProductId);
        }
        else {
            Singleton<IAPManager>.Inst.BuyProductID(productId);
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
