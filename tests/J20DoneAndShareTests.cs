/*
 * Colours the page and presses Done, then checks the PNG save, the saved flag and the done
 * screen's image. It then shares, goes back to coloring, and finally goes home to the main menu.
 */
using System;
using System.IO;
using PaintCraft.Controllers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class J20DoneAndShareTests : HostTest
{
    [Fact]
    public void J20_DoneAndShare_SavesShowsAndSharesTheColoring()
    {
        Host.Start();
        Run("click ANIMALS", "click animals_cat", "tap 540 960", "click Done");

        Assert.True(File.Exists(State.CurrentPage.IconSavePath));
        Assert.True(Singleton<ScreenCameraController>.Inst.pageIsSaved);
        Assert.Equal(AppStateConfig.AppScreen.DoneMenu, State.CurrentScreen);
        // The centre tap's red reaches pixel 128,128 of the image on the done screen.
        Assert.Equal(new Color32(230, 26, 26, 255), (Color32)Component<Image>("Coloring").sprite.texture.GetPixel(128, 128));

        // Console output is captured only around Share, and the finally restores the old writer
        // even if Run throws.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Run("click Share");
        }
        finally
        {
            Console.SetOut(console);
        }
        // The share message names the 256x256 size of the saved picture.
        Assert.Contains("with a 256x256 picture", output.ToString());
        Assert.False(Visible("Loading"));

        Run("click DoneBack");
        Assert.Equal(AppStateConfig.AppScreen.Coloring, State.CurrentScreen);
        Run("click Done", "click Home");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
