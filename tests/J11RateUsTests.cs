/*
 * Checks the rate-us pop-up: it does not show on the first start, and it shows once the stored run
 * count is 3 before a restart. Later stores status 1, sets the next time between 2.9 and 3 days
 * ahead, and closes the pop-up.
 */
using System;
using UnityEngine;
using Xunit;

public class J11RateUsTests : HostTest
{
    [Fact]
    public void J11_RateUs_ShowsAfterTheRunsAndLaterPostponesIt()
    {
        Host.Start();
        Assert.Equal(AppStateConfig.PopUp.None, State.CurrentPopUp);
        PlayerPrefs.SetInt("NumberOfRuns", 3);
        Restart();
        Assert.Equal(AppStateConfig.PopUp.RateUs, State.CurrentPopUp);

        Run("click Later");
        PlayerPrefsManager prefs = Singleton<PlayerPrefsManager>.Inst;
        Assert.Equal(1, prefs.LoadRateUsStatus());
        Assert.InRange(prefs.LoadNextRateUsTime(), DateTime.UtcNow.AddDays(2.9), DateTime.UtcNow.AddDays(3));
        Assert.Equal(AppStateConfig.PopUp.None, State.CurrentPopUp);
        Assert.False(Visible("Later"));
    }
}
