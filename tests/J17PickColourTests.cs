/*
 * Paints the centre with Pastel's third colour, switches to Basic, then long-presses the painted
 * spot and checks that the brush colour, palette and colour index come back from the paint, the
 * picker closes and the tap alone left an undo step.
 */
using PaintCraft.Controllers;
using UnityEngine;
using Xunit;

public class J17PickColourTests : HostTest
{
    [Fact]
    public void J17_PickColour_LongPressTakesThePaintedColourAndItsPalette()
    {
        Host.Start();
        Run("click ANIMALS", "click animals_cat", "click Palettes", "toggle Pastel/Swatch2", "click PalettesBack", "tap 540 960",
            "click Palettes", "toggle Pastel/Swatch0", "click Basic/Select", "hold 540 960 1");

        Assert.Equal(new Color32(178, 204, 255, 255), (Color32)Singleton<ScreenCameraController>.Inst.LineConfig.Color.Color);
        Palette picked = Singleton<PalettesScreenController>.Inst.PickedPalette;
        Assert.Equal("Pastel", picked.PaletteConf.Name);
        Assert.Equal(2, picked.PaletteConf.PickedColor);
        Assert.False(ColorPickerController.Inst.PickerIsOn);
        Assert.Single(Singleton<CanvasController>.Inst.UndoManager.History);
    }
}
