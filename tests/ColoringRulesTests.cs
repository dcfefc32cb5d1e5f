/*
 * Tests the coloring page's rules through the host's text commands and direct input: taps that
 * fill versus drags that pan, the glide and pinch zoom, palette unlocks, the TextureUtil helpers,
 * encrypted prefs and Save files. The tests read fills as snapshots in the canvas's undo history,
 * and read pan and zoom from the camera's position and orthographic size. OpenPage starts the host
 * before it navigates, so a test that opens a second page calls Engine.Reset first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvdaTro.SVGImporter;
using PaintCraft.Controllers;
using UnityEngine;
using Xunit;

public class ColoringRulesTests : HostTest
{
    /// <summary>
    /// A serializable type defined in the tests; saving it and loading it back gives null.
    /// </summary>
    [Serializable]
    public class Foreign
    {
        public int Value = 1;
    }

    private static void OpenPage(string page)
    {
        Host.Start();
        Run("click ANIMALS", "click animals_" + page);
    }

    private static ScreenCameraController Camera
    {
        get { return Singleton<ScreenCameraController>.Inst; }
    }

    /// <summary>
    /// Snapshot commands kept by the canvas's undo manager; the tests count them to see how many
    /// fills a gesture made, so an unchanged count means nothing was painted.
    /// </summary>
    private static List<PaintCraft.Canvas.SnapshotCommand> History
    {
        get { return Singleton<CanvasController>.Inst.UndoManager.History; }
    }

    [Fact]
    public void Touch_PressesShorterThanThePickTimeAndTheMoveThresholdFillLongerMovesPan()
    {
        OpenPage("cat");
        // A 0.3 s hold and a 2 px drag both stay under the pick time and the move threshold, so
        // each one fills and the history holds two snapshots.
        Run("hold 540 960 0.3", "drag 540 960 542 960");
        Assert.Equal(2, History.Count);
        // A 20 px drag passes the threshold and pans instead: no snapshot is added, and dragging
        // right moves the camera to negative x.
        Run("drag 540 960 560 960");
        Assert.Equal(2, History.Count);
        Assert.True(Camera.transform.position.x < 0);
    }

    [Fact]
    public void Touch_InputUnderTheResetPopUpOverUiOrOutsideTheViewDoesNothing()
    {
        OpenPage("cat");
        Run("click Reset", "scroll 1", "hold 540 960 1", "wait 1");
        Assert.Equal(Camera.CameraSize.MaxOrthoSize, Camera.Camera.orthographicSize);
        Assert.Equal(new Color32(230, 26, 26, 255), (Color32)Camera.LineConfig.Color.Color);
        Assert.Equal(AppStateConfig.PopUp.None, State.CurrentPopUp);

        // Zoomed in, the page reaches under the top bar and above the screen.
        Run("scroll 2", "tap 800 2000", "drag 540 1850 540 1000", "drag 540 2000 540 1000");
        // Pixel (128, 128) staying white shows the tap filled nothing, and the camera still at its
        // start position shows that neither drag panned.
        Assert.Equal(Color.white, Singleton<CanvasController>.Inst.PaintTexture.GetPixel(128, 128));
        Assert.Equal(new Vector3(0, 0, -10), Camera.transform.position);
    }

    [Fact]
    public void Pan_GlidesOnAfterReleaseAndAPinchZoomsInDroppingThePendingTap()
    {
        OpenPage("cat");
        float size = Camera.Camera.orthographicSize;
        foreach (float x in new[] { 540f, 600f })
        {
            Input.SetMouse(new Vector2(x, 960), true);
            Engine.RunFrame();
        }
        Input.SetMouse(new Vector2(620, 960), false);
        // One second lets the glide end. The expected x turns 220 px into world units at 2 * size
        // / 1920 per pixel, which is the view's height in units over its height in pixels, and it
        // is negative because a rightward drag moves the camera left.
        Engine.RunSeconds(1);
        // The glide goes on ten last steps past the release: 600 -> 820.
        Assert.Equal(-220 * 2 * size / 1920, Camera.transform.position.x, 2);

        Input.SetMouse(new Vector2(540, 960), true);
        Engine.RunFrame();
        // The mouse press from the frame before is the pending tap; these two touches each move 5
        // px apart, which makes the pinch.
        Input.SetTouches(new Touch { position = new Vector2(400, 960), deltaPosition = new Vector2(-5, 0) }, new Touch { position = new Vector2(700, 960), deltaPosition = new Vector2(5, 0) });
        Engine.RunFrame();
        Input.SetTouches();
        Input.SetMouse(new Vector2(540, 960), false);
        Engine.RunSeconds(1);
        // Spread by 10 px, the fingers take 10 pixels' worth of zoom off the size.
        Assert.Equal(size - 10 * Camera.orthoZoomSpeed, Camera.Camera.orthographicSize, 2);
        // No snapshot shows that the pinch dropped the tap, even though the mouse is released
        // where it was pressed.
        Assert.Empty(History);
    }

    [Fact]
    public void Palettes_AVideoUnlocksOnlyForItsPageAndPremiumUsersSelectAny()
    {
        OpenPage("cat");
        Run("click Palettes", "click Ocean/Select", "click PaletteWatchVideo");
        List<Palette> palettes = Singleton<PalettesScreenController>.Inst.Palettes;
        Assert.True(palettes[2].PaletteConf.CurrentlyUnlocked);
        Assert.False(palettes[3].PaletteConf.CurrentlyUnlocked);

        Engine.Reset();
        OpenPage("cat");
        Run("click Palettes", "click Ocean/Select");
        Assert.Equal(AppStateConfig.AppScreen.Coloring, State.CurrentScreen);
        Run("click Palettes", "click Sunset/Select");
        Assert.Equal(AppStateConfig.PopUp.UnlockPalette, State.CurrentPopUp);

        Engine.Reset();
        // On the dog page Ocean shows the premium icon and asks again, so the video's unlock holds
        // only for the page it was watched on.
        OpenPage("dog");
        Run("click Palettes", "click Ocean/Select");
        Assert.True(Visible("Ocean/PremiumIcon"));
        Assert.Equal(AppStateConfig.PopUp.UnlockPalette, State.CurrentPopUp);

        State.IsVIPEnabled = true;
        Run("click ClosePalette", "click Sunset/Select");
        Assert.Equal(AppStateConfig.AppScreen.Coloring, State.CurrentScreen);
    }

    [Fact]
    public void TextureUtil_ThinStripsJoinAnAreaFaintPixelsKeepTheirsAndOutlinesCloseHoles()
    {
        // 11x8: area | line | strip one pixel wide, closed at both ends | line | area.
        Color32 line = new Color32(0, 0, 0, 255);
        // Pixels are row-major, at index y * 11 + x: columns 4 and 6 are lines, and rows 0 and 7
        // of column 5 close the strip between them. Pixel (1, 3) is the faint one, black at alpha
        // 128.
        Color32[] pixels = new Color32[88];
        for (int y = 0; y < 8; y++)
        {
            pixels[y * 11 + 4] = pixels[y * 11 + 6] = line;
        }
        pixels[5] = pixels[7 * 11 + 5] = line;
        pixels[3 * 11 + 1] = new Color32(0, 0, 0, 128);
        Texture2D outline = new Texture2D(11, 8);
        outline.SetPixels32(pixels);

        // Alpha is forced to 255 before counting, so pixels that differ only in alpha count once;
        // two colours in all means the closed strip gets no region of its own.
        Color32[] areas = TextureUtil.CreatePaintRegions(outline, 240).GetPixels32();
        Assert.Equal(2, areas.Select(c => new Color32(c.r, c.g, c.b, 255)).Distinct().Count());
        Assert.Equal(new Color32(31, 10, 11, 128), areas[3 * 11 + 1]);

        // 3x3 opaque but for the corner and the centre: the enclosed centre closes, the corner stays.
        Color32[] square = Enumerable.Repeat(new Color32(255, 255, 255, 255), 9).ToArray();
        square[0] = square[4] = new Color32(0, 0, 0, 0);
        Texture2D picture = new Texture2D(3, 3);
        picture.SetPixels32(square);
        Color32[] closed = TextureUtil.CreateOutlines(picture, picture).GetPixels32();
        Assert.Equal(line, closed[4]);
        Assert.Equal(new Color32(0, 0, 0, 0), closed[0]);

        int[,] grid = { { 1, 2 }, { 3, 4 } };
        // The transpose comes back as a new array, because grid still holds 2 at [0, 1]; the 2 x 3
        // case checks that the shape flips to 3 x 2.
        Assert.Equal(new[,] { { 1, 3 }, { 2, 4 } }, TextureUtil.TransposeRowsAndColumns(grid));
        Assert.Equal(2, grid[0, 1]);
        Assert.Equal(new[,] { { 1, 4 }, { 2, 5 }, { 3, 6 } }, TextureUtil.TransposeRowsAndColumns(new[,] { { 1, 2, 3 }, { 4, 5, 6 } }));
    }

    [Fact]
    public void PlayerPrefs_EncryptedValuesAreHiddenUnlocksCountUpAndMissingTimesHaveADefault()
    {
        Host.Start();
        PlayerPrefsManager prefs = Singleton<PlayerPrefsManager>.Inst;
        Assert.Equal(new DateTime(2016, 1, 1, 1, 1, 1), prefs.LoadTime("Never"));
        Assert.False(prefs.LoadUnlockedImageStatus("Dog"));
        prefs.UnlockImage("Dog");
        prefs.UnlockImage("Owl");
        Assert.Equal(1, prefs.LoadImageUnlockIndex("Dog"));
        Assert.Equal(2, prefs.LoadImageUnlockIndex("Owl"));
        Assert.Equal(2, prefs.LoadCurrentUnlockIndex());
        DateTime next = new DateTime(2030, 2, 3, 4, 5, 6);
        prefs.SaveNextRateUsTime(next);
        prefs.SavePremiumStatus(true);
        Assert.Equal(next, prefs.LoadNextRateUsTime());
        Assert.True(prefs.LoadPremiumStatus());

        // Plain keys such as NumberOfRuns appear by name in the saved file, while encrypted keys
        // are stored only as Base64 cipher text, so their names never show.
        string file = File.ReadAllText(Path.Combine(DataPath, "playerprefs.json"));
        Assert.Contains("NumberOfRuns", file);
        foreach (string key in new[] { "PremiumStatus", "UnlockIndex", "NextRateUsTime" })
        {
            Assert.DoesNotContain(key, file);
        }
    }

    [Fact]
    public void Save_RefusesForeignTypesAndReadsABrokenOrMissingFileAsNone()
    {
        Directory.CreateDirectory(DataPath);
        Save.SaveData(new Foreign(), "foreign.save");
        Assert.Null(Save.LoadData<Foreign>("foreign.save"));
        Save.SaveData(new List<string> { "Cat" }, "list.save");
        Assert.Equal("Cat", Save.LoadData<List<string>>("list.save")[0]);
        // Three arbitrary bytes and a file that does not exist both load as null rather than
        // throwing.
        File.WriteAllBytes(Path.Combine(DataPath, "broken.save"), new byte[] { 1, 2, 3 });
        Assert.Null(Save.LoadData<PalettesSave>("broken.save"));
        Assert.Null(Save.LoadData<PalettesSave>("missing.save"));
    }
}
