/*
 * Creates one of two premium popup prefabs under the canvas on Start, the second one when
 * AnalyticsManager reports PremiumIsSecond. It then sets the scale to one and zeroes both offsets
 * so the popup's edges sit on its anchors.
 */
using UnityEngine;

public class PremiumManager : Singleton<PremiumManager> {

    [SerializeField]
    GameObject premiumPopUp01Prefab;

    [SerializeField]
    GameObject premiumPopUp02Prefab;

    [SerializeField]
    GameObject canvas;

    PremiumPopUpController premiumPopUp;

    // Use this for initialization
    void Start()
    {
        if(Singleton<AnalyticsManager>.Inst.PremiumIsSecond)
        {
            premiumPopUp = Instantiate(premiumPopUp02Prefab, canvas.transform).GetComponent<PremiumPopUpController>();
        }
        else
        {
            premiumPopUp = Instantiate(premiumPopUp01Prefab, canvas.transform).GetComponent<PremiumPopUpController>();
        }

        premiumPopUp.GetComponent<RectTransform>().localScale = Vector3.one;
        premiumPopUp.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        premiumPopUp.GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }
}
