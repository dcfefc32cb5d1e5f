using PaintCraft.Controllers;
using UnityEngine;
using Xunit;

public class J15FillTests : HostTest
{
    [Fact]
    public void J15_Fill_TapFillsOnlyTheAreaUnderItWithTheBrushColour()
    {
        Host.Start();
        // The pages share this blank outline: a line down its middle makes two areas.
        Texture2D outline = Resources.Load<Texture2D>("Outlines/Blank");
        Color32[] pixels = outline.GetPixels32();
        for (int y = 0; y < 256; y++)
        {
            for (int x = 126; x < 130; x++)
            {
                pixels[y * 256 + x] = new Color32(0, 0, 0, 255);
            }
        }
        outline.SetPixels32(pixels);

        Run("click ANIMALS", "click animals_cat", "tap 300 960");

        CanvasController canvas = Singleton<CanvasController>.Inst;
        ScreenCameraController camera = Singleton<ScreenCameraController>.Inst;
        Assert.Equal(new Color32(230, 26, 26, 255), (Color32)canvas.PaintTexture.GetPixel(60, 128));
        Assert.Equal(Color.white, canvas.PaintTexture.GetPixel(200, 128));
        Assert.True(camera.pageIsColored && !camera.pageIsSaved);
        Assert.Single(canvas.UndoManager.History);

        // Zoomed in, the right area reaches above the screen, where a tap is outside the view.
        Run("scroll 2", "tap 800 2000");
        Assert.Equal(Color.white, canvas.PaintTexture.GetPixel(143, 189));
        Assert.Single(canvas.UndoManager.History);
    }
}
