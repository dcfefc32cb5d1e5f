/*
 * Displays one PaletteConfig: UpdatePalette copies the config's colors into the color picker
 * toggles, names the object and label after the palette, and shows the premium icon for a locked
 * VIP palette. PaletteConf must be set before UpdatePalette runs.
 */
using System.Collections.Generic;
using PaintCraft.Demo.ColoringBook;
using UnityEngine;
using UnityEngine.UI;

public class Palette : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> colorPickerList;

    [SerializeField]
    private Text paletteName;

    [SerializeField]
    private GameObject premiumIcon;

    PaletteConfig paletteConf;

    public PaletteConfig PaletteConf
    {
        get
        {
            return paletteConf;
        }
        set
        {
            paletteConf = value;
        }
    }

    public List<GameObject> ColorPickerList
    {
        get
        {
            return colorPickerList;
        }
    }

    public Text PaletteName
    {
        get
        {
            return paletteName;
        }
    }

    public void UpdatePalette()
    {
        // The icon shows only for a VIP palette when VIP is not enabled and the current page is
        // not the image that unlocks this palette.
        premiumIcon.SetActive(paletteConf.IsVIP && !Singleton<AppManager>.Inst.AppState.IsVIPEnabled && Singleton<AppManager>.Inst.AppState.CurrentPage.Name != paletteConf.UnlockedForImage);

        // Colors are copied by index, so colorPickerList needs at least as many entries as the
        // config has colors, and any extra pickers keep their old colors.
        for (int i = 0; i < paletteConf.Colors.Count; i++)
        {
            colorPickerList[i].GetComponent<BrushColorToggleController>().Color = paletteConf.Colors[i];
        }

        gameObject.name = paletteConf.Name;
        transform.localScale = Vector3.one;

        if (PaletteName != null)
        {
            paletteName.text = paletteConf.Name;
            paletteName.GetComponent<UILocalizeText>().UpdateTranslation();
        }

    }
}
