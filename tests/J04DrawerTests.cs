/*
 * Walks the drawer through New, My Works and Gallery, checking each list's title and contents.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J04DrawerTests : HostTest
{
    [Fact]
    public void J04_Drawer_SwitchesListsAndTitles()
    {
        Host.Start();
        Run("click MenuButton", "click New", "click MenuButton");

        Assert.Equal("New!", Component<Text>("Title").text);
        Assert.Same(State.NewImagesCategory, State.CurrentCategory);
        // While New is the current list, its drawer label takes this colour; opening My Works
        // hides the label.
        Assert.Equal(new Color(0.9f, 0.3f, 0.4f, 1), Component<Text>("NewLabel").color);
        Assert.True(Visible("animals_dog") && Visible("sea_whale") && !Visible("ANIMALS"));

        Run("click MyWorks");
        Assert.False(Visible("NewLabel"));
        Assert.Equal("My Works", Component<Text>("Title").text);
        // With no saved works on fresh data, My Works shows its empty text. Its button leads on,
        // and the drawer's Gallery entry brings the categories back.
        Assert.True(Visible("EmptyWorksText") && !Visible("animals_dog"));

        Run("click EmptyWorksButton", "click MenuButton", "click Gallery");
        Assert.Same(State.GalleryCategory, State.CurrentCategory);
        Assert.True(Visible("ANIMALS") && !Visible("EmptyWorksText"));
    }
}
