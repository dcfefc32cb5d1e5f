/*
 * Stores an unlocked page, a time and a palettes save, restarts, and checks that each comes back
 * and that the run count reaches 2. With DELETE_SAVED_DATA set, a further restart is expected to
 * begin again at one run, with the page locked.
 */
using System;
using UnityEngine;
using Xunit;

public class J24SavedDataTests : HostTest
{
    [Fact]
    public void J24_SavedData_OutlivesTheRunUntilDeleted()
    {
        Host.Start();
        PlayerPrefsManager prefs = Singleton<PlayerPrefsManager>.Inst;
        prefs.UnlockImage("Dog");
        DateTime time = new DateTime(2024, 5, 6, 7, 8, 9);
        prefs.SaveTime("UnlockImage", time);
        PalettesSave save = new PalettesSave { UnlockedForImage = "Cat" };
        save.PaletteList.Add(new PalettesSave.PaletteSave("Ocean"));
        Save.SaveData(save, "test.save");

        Restart();
        prefs = Singleton<PlayerPrefsManager>.Inst;
        Assert.True(prefs.LoadUnlockedImageStatus("Dog"));
        // The time saved under UnlockImage comes back as AppManager's UnlockTime.
        Assert.Equal(time, Singleton<AppManager>.Inst.UnlockTime);
        Assert.Equal(2, prefs.LoadNumberOfRuns());
        PalettesSave loaded = Save.LoadData<PalettesSave>("test.save");
        Assert.Equal("Cat", loaded.UnlockedForImage);
        Assert.Equal("Ocean", loaded.PaletteList[0].PaletteName);
        // Seconds since the epoch built in the assertion, with two seconds of slack below for the
        // time taken between the calls.
        Assert.InRange(TimeUtil.GetCurrentTimeInSec(), (long)(DateTime.UtcNow - new DateTime(2016, 1, 9)).TotalSeconds - 2, (long)(DateTime.UtcNow - new DateTime(2016, 1, 9)).TotalSeconds);

        Environment.SetEnvironmentVariable("DELETE_SAVED_DATA", "1");
        Restart();
        prefs = Singleton<PlayerPrefsManager>.Inst;
        Assert.Equal(1, prefs.LoadNumberOfRuns());
        Assert.False(prefs.LoadUnlockedImageStatus("Dog"));
    }
}
