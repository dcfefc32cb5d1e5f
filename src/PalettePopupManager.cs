/*
 * Creates the palette popup from its prefab under the given canvas on Start. It then sets the
 * scale to one and zeroes both offsets, so the popup's edges sit on its anchors and it fills the
 * canvas when those anchors are stretched.
 */
using UnityEngine;

public class PalettePopupManager : Singleton<PalettePopupManager>
{
    [SerializeField]
    GameObject palettePopupPrefab;

    [SerializeField]
    GameObject canvas;

    PalettePopUpController palettePopUp;

    // Use this for initialization
    void Start()
    {
        palettePopUp = Instantiate(palettePopupPrefab, canvas.transform).GetComponent<PalettePopUpController>();
        palettePopUp.GetComponent<RectTransform>().localScale = Vector3.one;
        palettePopUp.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        palettePopUp.GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }

}
