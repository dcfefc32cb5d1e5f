/*
 * Checks the video unlock of a VIP page: clicking the whale opens the unlock pop-up. Watching the
 * video unlocks Whale, sets the next unlock time more than 59 minutes ahead, closes the pop-up and
 * removes the VIP sign.
 */
using System;
using Xunit;

public class J08UnlockWithVideoTests : HostTest
{
    [Fact]
    public void J08_UnlockWithVideo_UnlocksTheVIPPageAndStartsTheCooldown()
    {
        Host.Start();
        Run("click SEA ANIMALS", "click sea_whale");
        Assert.Equal(AppStateConfig.PopUp.UnlockImage, State.CurrentPopUp);

        Run("click UnlockWatchVideo");
        PlayerPrefsManager prefs = Singleton<PlayerPrefsManager>.Inst;
        Assert.True(prefs.LoadUnlockedImageStatus("Whale"));
        Assert.True(prefs.LoadTime("UnlockImage") > DateTime.UtcNow.AddMinutes(59));
        Assert.Equal(AppStateConfig.PopUp.None, State.CurrentPopUp);
        Assert.False(Visible("UnlockWatchVideo") || Visible("sea_whale/Content/VIP"));
    }
}
