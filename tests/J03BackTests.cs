/*
 * Checks the back button. From a category it returns to the gallery, bringing back the categories
 * and the menu button. From FAQ or Tutorial it goes up one level, so after both the Help screen
 * shows with neither child open.
 */
using UnityEngine.UI;
using Xunit;

public class J03BackTests : HostTest
{
    [Fact]
    public void J03_Back_ReturnsToTheGalleryAndClosesFAQAndTutorialOneLevel()
    {
        Host.Start();
        Run("click SEA ANIMALS", "click BackButton");

        Assert.Equal("Gallery", Component<Text>("Title").text);
        Assert.Same(State.GalleryCategory, State.CurrentCategory);
        Assert.True(Visible("SEA ANIMALS") && Visible("MenuButton") && !Visible("sea_fish"));

        Run("click MenuButton", "click Help", "click FAQ", "click BackButton", "click Tutorial", "click BackButton");
        Assert.Equal(AppStateConfig.AppScreen.Help, State.CurrentScreen);
        Assert.Equal("Help", Component<Text>("Title").text);
        Assert.True(Visible("Tutorial") && !Visible("FAQText") && !Visible("TutorialScroll"));
    }
}
