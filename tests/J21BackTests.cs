/*
 * Leaving a coloured page by its back button saves it, after which My Works lists only that page,
 * with the red fill in its thumbnail.
 */
using System.IO;
using PaintCraft.Canvas.Configs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class J21BackTests : HostTest
{
    [Fact]
    public void J21_Back_SavesThePageWhichMyWorksThenLists()
    {
        Host.Start();
        Run("click ANIMALS", "click animals_cat", "tap 540 960", "click ColoringBack");

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(File.Exists(Resources.Load<ColoringPageConfig>("Pages/Cat").IconSavePath));

        // CloseDailyFree dismisses the pop-up shown on returning from the first coloring page.
        Run("click CloseDailyFree", "click BackButton", "click MenuButton", "click MyWorks");
        Assert.Equal("My Works", Component<Text>("Title").text);
        Assert.True(Visible("animals_cat") && !Visible("animals_dog"));
        Assert.Equal(new Color32(230, 26, 26, 255), (Color32)Component<Image>("animals_cat/Content/Regions").sprite.texture.GetPixel(9, 9));
    }
}
