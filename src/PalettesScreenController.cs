using System.Collections.Generic;
using PaintCraft.Controllers;
using PaintCraft.Tools;
using UnityEngine;

/// <summary>
/// The palettes screen: one palette per entry of the list, and the palettes unlocked with a video
/// for a page, kept in the palettes save.
/// </summary>
public class PalettesScreenController : Singleton<PalettesScreenController>
{
    [SerializeField]
    private PalettesConfigList palettesConfigList;

    [SerializeField]
    private GameObject palettePrefab;

    [SerializeField]
    private Transform content;

    private List<Palette> palettes = new List<Palette>();

    private Palette pickedPalette;

    /// <summary>
    /// The line of the screen camera, so a picked colour goes straight to the brush.
    /// </summary>
    public LineConfig LineConfig
    {
        get { return Singleton<ScreenCameraController>.Inst.LineConfig; }
    }

    public Palette PickedPalette
    {
        get { return pickedPalette; }
        set { pickedPalette = value; }
    }

    public List<Palette> Palettes
    {
        get { return palettes; }
    }

    private void Start()
    {
        PalettesSave save = Save.LoadData<PalettesSave>(Save.palettesSaveName);
        foreach (PaletteConfig paletteConfig in palettesConfigList.PaletteList)
        {
            if (save != null && save.PaletteList.Exists(p => p.PaletteName == paletteConfig.Name))
            {
                paletteConfig.UnlockedForImage = save.UnlockedForImage;
            }

            Palette palette = Instantiate(palettePrefab, content).GetComponent<Palette>();
            palette.PaletteConf = paletteConfig;
            palette.UpdatePalette();
            palettes.Add(palette);
        }
    }

    public void SelectPalette(Palette palette)
    {
        pickedPalette = palette;
        LineConfig.Color.Color = palette.PaletteConf.Colors[palette.PaletteConf.PickedColor];
    }

    /// <summary>
    /// The picked palette is unlocked for the current page; the save holds the palettes unlocked
    /// for that page.
    /// </summary>
    public void UnlockCurrentPalette()
    {
        string pageName = Singleton<AppManager>.Inst.AppState.CurrentPage.Name;
        pickedPalette.PaletteConf.UnlockedForImage = pageName;

        PalettesSave save = new PalettesSave();
        save.UnlockedForImage = pageName;
        foreach (PaletteConfig paletteConfig in palettesConfigList.PaletteList)
        {
            if (paletteConfig.UnlockedForImage == pageName)
            {
                save.PaletteList.Add(new PalettesSave.PaletteSave(paletteConfig.Name));
            }
        }
        Save.SaveData(save, Save.palettesSaveName);

        foreach (Palette palette in palettes)
        {
            palette.UpdatePalette();
        }
    }
}
