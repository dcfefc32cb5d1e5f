/*
 * Opens and closes the reset pop-up, and checks that a tap made right after opening it leaves the
 * page uncoloured.
 */
using PaintCraft.Controllers;
using Xunit;

public class J22ResetPopUpTests : HostTest
{
    [Fact]
    public void J22_ResetPopUp_ShowsHidesAndKeepsTapsOffThePage()
    {
        Host.Start();
        Run("click ANIMALS", "click animals_cat", "click Reset");

        Assert.Equal(AppStateConfig.PopUp.Reset, State.CurrentPopUp);
        Assert.True(Visible("ResetQuestion"));

        Run("click CloseReset", "wait 1");
        Assert.Equal(AppStateConfig.PopUp.None, State.CurrentPopUp);
        Assert.False(Visible("ResetPanel"));

        Run("click Reset", "tap 540 960");
        Assert.False(Singleton<ScreenCameraController>.Inst.pageIsColored);
        // One second later the same tap does colour the page.
        Run("wait 1", "tap 540 960");
        Assert.True(Singleton<ScreenCameraController>.Inst.pageIsColored);
    }
}
