/*
 * Checks that Settings opens fully slid in, at local y 0, and offers premium to a user who does
 * not have it. Choosing Gallery from the drawer returns to the main menu and hides Settings.
 */
using UnityEngine.UI;
using Xunit;

public class J05SettingsTests : HostTest
{
    [Fact]
    public void J05_Settings_SlidesInWithTheOfferAndHides()
    {
        Host.Start();
        Run("click MenuButton", "click Settings");

        Assert.Equal(AppStateConfig.AppScreen.Settings, State.CurrentScreen);
        Assert.Equal("Settings", Component<Text>("Title").text);
        Assert.Equal(0, Host.Find("SettingsScreen").transform.localPosition.y);
        Assert.True(Visible("GetPremium") && !Visible("PremiumActiveText"));

        Run("click MenuButton", "click Gallery");
        Assert.Equal(AppStateConfig.AppScreen.MainMenu, State.CurrentScreen);
        Assert.False(Visible("SettingsScreen"));
    }
}
