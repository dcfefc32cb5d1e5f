/*
 * Builds an 8x6 outline with an opaque column at x = 3. Checks that CreatePaintRegions gives the
 * two sides distinct colours and that GetColor2DimArray is indexed [x, y].
 */
using System.Linq;
using EvdaTro.SVGImporter;
using UnityEngine;
using Xunit;

public class J23PaintAreasTests : HostTest
{
    [Fact]
    public void J23_PaintAreas_AnOutlineSplitsThePictureIntoAreasOfTheirOwnColour()
    {
        // 8x6, transparent but for an opaque line at x = 3.
        Color32[] pixels = new Color32[48];
        for (int y = 0; y < 6; y++)
        {
            pixels[y * 8 + 3] = new Color32(0, 0, 0, 255);
        }
        Texture2D outline = new Texture2D(8, 6);
        outline.SetPixels32(pixels);

        Color32[] areas = TextureUtil.CreatePaintRegions(outline, 240).GetPixels32();

        // The left area, index 0, and the right area, index 47, differ only in blue, 11 against
        // 12.
        Assert.Equal(new Color32(31, 10, 11, 255), areas[0]);
        Assert.Equal(new Color32(31, 10, 12, 255), areas[47]);
        // Only two colours appear over all 48 pixels, so the line column shares one of the areas'
        // colours.
        Assert.Equal(2, areas.Distinct().Count());
        Assert.Equal(areas[0], areas[2 * 8 + 2]);
        // pixels[2 * 8 + 3] is x = 3, y = 2, matching element [3, 2].
        Assert.Equal(pixels[2 * 8 + 3], TextureUtil.GetColor2DimArray(pixels, 8, 6)[3, 2]);
    }
}
