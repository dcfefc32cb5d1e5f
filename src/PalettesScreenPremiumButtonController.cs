/*
 * Handles a click on one palette in the palettes screen: a locked VIP palette opens the premium
 * popup, and any other palette is selected and the screen closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PalettesScreenPremiumButtonController : MonoBehaviour
{

    [SerializeField]
    Palette palette;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnButtonClick);
    }

    void OnButtonClick()
    {
        // Set before the check, so the picked palette is known even when only the popup opens.
        Singleton<PalettesScreenController>.Inst.PickedPalette = palette;

        if (palette.PaletteConf.IsVIP && !Singleton<AppManager>.Inst.AppState.IsVIPEnabled && Singleton<AppManager>.Inst.AppState.CurrentPage.Name != palette.PaletteConf.UnlockedForImage)
        {
            Singleton<AnalyticsManager>.Inst.SendFirstRunInteraction("palette_premium_popup_opened", string.Empty);
            Singleton<PalettePopUpController>.Inst.Show(palette.PaletteConf);
        }
        else
        {
            Singleton<PalettesScreenController>.Inst.SelectPalette(palette);
            Singleton<ColoringPageScreensController>.Inst.HidePalettesScreen();
        }

    }
}
