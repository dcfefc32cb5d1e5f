/*
 * Writes an all-blue saved coloring for the Cat page and a palettes save that unlocks Ocean for
 * Cat, then opens the page and checks the canvas, the camera framing and the palette list. Both
 * saves are written before the page is opened so that opening can pick them up.
 */
using System.IO;
using System.Linq;
using PaintCraft.Canvas.Configs;
using PaintCraft.Controllers;
using UnityEngine;
using Xunit;

public class J14OpenPageTests : HostTest
{
    [Fact]
    public void J14_OpenPage_LoadsTheSavedColoringFitsTheViewAndReadsThePalettesSave()
    {
        Host.Start();
        Texture2D saved = new Texture2D(256, 256);
        saved.SetPixels32(Enumerable.Repeat(new Color32(0, 0, 255, 255), 256 * 256).ToArray());
        File.WriteAllBytes(Resources.Load<ColoringPageConfig>("Pages/Cat").IconSavePath, saved.EncodeToPNG());
        PalettesSave save = new PalettesSave { UnlockedForImage = "Cat" };
        save.PaletteList.Add(new PalettesSave.PaletteSave("Ocean"));
        Save.SaveData(save, Save.palettesSaveName);

        Run("click ANIMALS", "click animals_cat");

        Assert.Equal(new Color32(0, 0, 255, 255), (Color32)Singleton<CanvasController>.Inst.PaintTexture.GetPixel(10, 10));
        Assert.Equal(512, Singleton<OutlineLayerController>.Inst.blit2.width);
        Camera camera = Singleton<ScreenCameraController>.Inst.Camera;
        // Worked value for a 256-unit page on a 1080x1920 screen: 128 / 0.5625 ≈ 227.56, so the
        // half-width, size × aspect, comes to 128 and the page's width fills the view.
        Assert.Equal(128 / (1080f / 1920), camera.orthographicSize, 2);
        Assert.Equal(new Vector3(0, 0, -10), camera.transform.position);
        Assert.Equal(AppStateConfig.AppScreen.Coloring, State.CurrentScreen);
        Assert.True(Visible("Palettes") && !Visible("PalettesList"));
        PalettesScreenController palettes = Singleton<PalettesScreenController>.Inst;
        // Ocean, third in the list, is the palette carried by the save, which is why its
        // UnlockedForImage reads Cat.
        Assert.Equal(new[] { "Basic", "Pastel", "Ocean", "Sunset" }, palettes.Palettes.Select(p => p.name));
        Assert.Equal("Cat", palettes.Palettes[2].PaletteConf.UnlockedForImage);
    }
}
