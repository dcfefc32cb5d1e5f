/*
 * Walks the palettes screen: locked palettes show a premium icon and open the unlock pop-up, while
 * free ones select and return to coloring with the toggled swatch as brush colour. The back button
 * also returns to coloring.
 */
using PaintCraft.Controllers;
using UnityEngine.UI;
using Xunit;

public class J18PalettesTests : HostTest
{
    [Fact]
    public void J18_Palettes_FreeOnesSelectAndReturnLockedOnesOfferTheirPopUp()
    {
        Host.Start();
        Run("click ANIMALS", "click animals_cat", "click Palettes");

        Assert.Equal(AppStateConfig.AppScreen.Palettes, State.CurrentScreen);
        Assert.True(Visible("Ocean/PremiumIcon") && !Visible("Basic/PremiumIcon"));
        // Swatch4's image shows with its outline off, while Swatch3 has its outline on.
        Assert.True(Component<Image>("Basic/Swatch4").enabled && !Component<Image>("Basic/Swatch4/Outline").enabled);
        Assert.True(Component<Image>("Basic/Swatch3/Outline").enabled);

        // Selecting the locked Ocean palette opens the unlock pop-up instead of returning to
        // coloring.
        Run("toggle Pastel/Swatch1", "click Ocean/Select");
        Assert.Equal(AppStateConfig.PopUp.UnlockPalette, State.CurrentPopUp);

        Run("click ClosePalette", "click Pastel/Select");
        PalettesScreenController palettes = Singleton<PalettesScreenController>.Inst;
        Assert.Equal(AppStateConfig.AppScreen.Coloring, State.CurrentScreen);
        Assert.Equal("Pastel", palettes.PickedPalette.name);
        // Index 1 follows from Pastel/Swatch1 having been toggled before the pop-up.
        Assert.Equal(palettes.PickedPalette.PaletteConf.Colors[1], Singleton<ScreenCameraController>.Inst.LineConfig.Color.Color);

        Run("click Palettes", "click PalettesBack");
        Assert.Equal(AppStateConfig.AppScreen.Coloring, State.CurrentScreen);
    }
}
