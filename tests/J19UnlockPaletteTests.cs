/*
 * Unlocks Ocean with a rewarded video, then checks that the palettes save is written and a
 * one-hour cooldown starts. During the cooldown a second locked palette shows a timer instead of
 * the video button, while Ocean stays selectable.
 */
using System;
using System.IO;
using PaintCraft.Controllers;
using UnityEngine.UI;
using Xunit;

public class J19UnlockPaletteTests : HostTest
{
    [Fact]
    public void J19_UnlockPalette_AVideoUnlocksItForThePageThenTheNextWaits()
    {
        Host.Start();
        Run("click ANIMALS", "click animals_cat", "click Palettes", "click Ocean/Select", "click PaletteWatchVideo");

        Assert.Equal(AppStateConfig.PopUp.None, State.CurrentPopUp);
        Assert.False(Visible("Ocean/PremiumIcon"));
        Assert.True(File.Exists(Path.Combine(DataPath, Save.palettesSaveName)));
        // A window of 59 to 60 minutes ahead allows for the time the run itself took.
        Assert.InRange(Singleton<AppManager>.Inst.PaletteUnlockTime, DateTime.UtcNow.AddMinutes(59), DateTime.UtcNow.AddMinutes(60));

        Run("click Sunset/Select");
        Assert.True(Visible("PaletteTimer") && !Visible("PaletteWatchVideo"));
        Assert.StartsWith("00:59:", Component<Text>("PaletteTimerText").text);

        Run("click ClosePalette", "click Ocean/Select");
        Assert.Equal(AppStateConfig.AppScreen.Coloring, State.CurrentScreen);
        // Selecting Ocean sets the brush to its first colour, index 0.
        Assert.Equal(Singleton<PalettesScreenController>.Inst.PickedPalette.PaletteConf.Colors[0], Singleton<ScreenCameraController>.Inst.LineConfig.Color.Color);
    }
}
