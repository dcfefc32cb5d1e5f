/*
 * Checks the daily free page: opening it from the drawer unlocks the first page, Owl, but not
 * Octopus, stores the next time more than 23 hours ahead and schedules a notification. GetImageNow
 * then shows the Daily Free list with the owl.
 */
using System;
using UnityEngine.UI;
using Xunit;

public class J09DailyFreeTests : HostTest
{
    [Fact]
    public void J09_DailyFree_UnlocksTheFirstPageSchedulesAndListsIt()
    {
        Host.Start();
        Run("click MenuButton", "click DailyFree");

        PlayerPrefsManager prefs = Singleton<PlayerPrefsManager>.Inst;
        Assert.Equal(AppStateConfig.PopUp.DailyFree, State.CurrentPopUp);
        Assert.True(prefs.LoadUnlockedImageStatus("Owl") && !prefs.LoadUnlockedImageStatus("Octopus"));
        Assert.True(prefs.LoadTime("UnlockDailyFree") > DateTime.Now.AddHours(23));
        // Notification 1 repeats every 86400 s, one day, starting at the app's daily free unlock
        // time.
        Assert.Contains(UTNotifications.Manager.Instance.Scheduled,
            n => n.Id == 1 && n.IntervalSeconds == 86400 && n.TriggerDateTime == Singleton<AppManager>.Inst.DailyFreeUnlockTime);

        Run("click GetImageNow");
        Assert.Equal(AppStateConfig.PopUp.None, State.CurrentPopUp);
        Assert.Equal("Daily Free", Component<Text>("Title").text);
        Assert.True(Visible("animals_owl"));

        // Asking again after a restart, within the day, shows no pop-up and unlocks no further
        // page.
        Restart();
        Run("click MenuButton", "click DailyFree");
        Assert.Equal(AppStateConfig.PopUp.None, State.CurrentPopUp);
        Assert.True(Visible("animals_owl") && !prefs.LoadUnlockedImageStatus("Octopus"));
    }
}
