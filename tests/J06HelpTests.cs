/*
 * Checks the help screens on Android: the FAQ text starts with that store's name. In the tutorial,
 * a 600 px right-to-left swipe pages from the first video to the second, moving the texture across
 * while staying on the Tutorial screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J06HelpTests : HostTest
{
    [Fact]
    public void J06_Help_ShowsTheStoreFAQAndPagesTheTutorialVideos()
    {
        Application.platform = RuntimePlatform.Android;
        Host.Start();
        Run("click MenuButton", "click Help", "click FAQ");

        Assert.StartsWith("Google Play:", Component<Text>("FAQText").text);

        Run("click BackButton", "click Tutorial");
        Assert.NotNull(Component<RawImage>("Video0").texture);

        Run("drag 900 960 300 960");
        Assert.Equal(AppStateConfig.AppScreen.Tutorial, State.CurrentScreen);
        Assert.Null(Component<RawImage>("Video0").texture);
        Assert.NotNull(Component<RawImage>("Video1").texture);
        Assert.Equal(new Color(0.3f, 0.6f, 0.9f, 1), Component<Image>("Cursor").color);
    }
}
