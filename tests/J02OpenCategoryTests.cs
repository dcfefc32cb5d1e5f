/*
 * Checks a category's page list: the VIP sign shows on the whale but not on the fish, and the
 * octopus is not listed. A PNG written for Fish before the start gives that tile a Regions sprite
 * that the whale lacks.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J02OpenCategoryTests : HostTest
{
    [Fact]
    public void J02_OpenCategory_ListsItsPagesWithSignsAndSavedColoring()
    {
        File.WriteAllBytes(Path.Combine(MyWorksButtonController.SaveDirectory, "Fish.png"), new Texture2D(4, 4).EncodeToPNG());
        Host.Start();
        Run("click SEA ANIMALS");

        Assert.Equal("Sea animals", Component<Text>("Title").text);
        Assert.True(Visible("BackButton") && !Visible("MenuButton") && !Visible("ANIMALS"));
        Assert.True(Visible("sea_whale/Content/VIP") && !Visible("sea_fish/Content/VIP"));
        Assert.False(Visible("sea_octopus"));
        Assert.NotNull(Component<Image>("sea_fish/Content/Outline").sprite);
        Assert.NotNull(Component<Image>("sea_fish/Content/Regions").sprite);
        Assert.Null(Component<Image>("sea_whale/Content/Regions").sprite);
    }
}
