/*
 * Tests main menu rules: when rate-us appears and what its answers store, how daily free pages
 * unlock and sort, how My Works lists saved pages, how premium and the store behave, how VIP pages
 * are gated, and which link the follow button opens. Output is a shared helper that other tests
 * also use to capture console writes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuRulesTests : HostTest
{
    /// <summary>
    /// Swaps Console.Out for a StringWriter while act runs and returns what was written. The
    /// finally restores the previous writer even when act throws, so later code keeps writing to
    /// the real console.
    /// </summary>
    internal static string Output(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Read on each use rather than cached, so calls after Restart reach the current instance.
    /// </summary>
    private static PlayerPrefsManager Prefs
    {
        get { return Singleton<PlayerPrefsManager>.Inst; }
    }

    /// <summary>
    /// The rows cover status 0 and 1 with the rate-us time passed or not, and status 1 at 5 runs
    /// without the time passed stays hidden.
    /// </summary>
    [Theory]
    [InlineData(0, 3, true, true)]
    [InlineData(0, 3, false, false)]
    [InlineData(1, 5, false, false)]
    [InlineData(1, 3, true, true)]
    public void RateUs_ShowsByStatusRunsAndTime(int status, int runs, bool timePassed, bool shown)
    {
        Host.Start();
        if (timePassed)
        {
            // A time one minute in the past makes the next rate-us time already due.
            Prefs.SaveNextRateUsTime(DateTime.UtcNow.AddMinutes(-1));
        }
        PlayerPrefs.SetInt("RateUsStatus", status);
        // Restart adds a run, so storing runs - 1 makes the restarted session count exactly runs.
        PlayerPrefs.SetInt("NumberOfRuns", runs - 1);
        Restart();

        Assert.Equal(shown, State.CurrentPopUp == AppStateConfig.PopUp.RateUs);
    }

    /// <summary>
    /// Rate opens the platform's store page and No opens nothing, while both set status 2 and push
    /// the next ask more than 29 days ahead.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.Android, "Rate", "OpenURL: market://details?id=com.example.coloringbook")]
    [InlineData(RuntimePlatform.IPhonePlayer, "Rate", "OpenURL: itms-apps://itunes.apple.com/app/id0000000000")]
    [InlineData(RuntimePlatform.Android, "No", null)]
    public void RateUs_RateOrNoStopsAskingAndRateOpensTheStorePage(RuntimePlatform platform, string answer, string opened)
    {
        Host.Start();
        PlayerPrefs.SetInt("NumberOfRuns", 4);
        Restart();
        Application.platform = platform;

        // Takes the first console line that starts with OpenURL, or null when none is printed, as
        // with No.
        Assert.Equal(opened, Output(() => Run("click " + answer)).Split('\n').FirstOrDefault(line => line.StartsWith("OpenURL")));
        Assert.Equal(2, Prefs.LoadRateUsStatus());
        Assert.True(Prefs.LoadNextRateUsTime() > DateTime.UtcNow.AddDays(29));
    }

    [Fact]
    public void DailyFree_PicksTheFirstLockedPageAndSortsNewestFirst()
    {
        // With Owl already unlocked, daily free unlocks the next locked page, Octopus, and lists
        // it before Owl.
        Host.Start();
        Prefs.UnlockImage("Owl");
        Run("click MenuButton", "click DailyFree");

        Assert.True(Prefs.LoadUnlockedImageStatus("Octopus"));
        Assert.Equal(new[] { "Octopus", "Owl" }, State.DailyFreeCategory.PageConfigList.Select(p => p.Name));
    }

    [Fact]
    public void DailyFree_NoneLeftCancelsTheNotification()
    {
        Host.Start();
        Prefs.UnlockImage("Owl");
        Prefs.UnlockImage("Octopus");
        // Scheduling first means the assertion sees the notification removed, not one that never
        // existed.
        Singleton<NotificationManager>.Inst.ScheduleDailyFreeRepeatingNotification();
        Run("click MenuButton", "click DailyFree");

        Assert.DoesNotContain(UTNotifications.Manager.Instance.Scheduled, n => n.Id == 1);
        Assert.Equal(AppStateConfig.PopUp.None, State.CurrentPopUp);
        Assert.False(Visible("GetImageNow"));
    }

    [Fact]
    public void DailyFree_WhenDueAVideoUnlocksTheNext()
    {
        Host.Start();
        // The first claim starts the daily wait, and backdating UnlockDailyFree a minute before
        // restarting makes the next claim due, offered by video.
        Run("click MenuButton", "click DailyFree", "click GetImageNow");
        Prefs.SaveTime("UnlockDailyFree", DateTime.Now.AddMinutes(-1));
        Restart();
        Run("click MenuButton", "click DailyFree");
        Assert.True(Visible("DailyFreeWatchVideo") && !Visible("GetImageNow"));

        Run("click DailyFreeWatchVideo");
        Assert.True(Prefs.LoadUnlockedImageStatus("Octopus") && Visible("sea_octopus"));
        Assert.Equal(AppStateConfig.PopUp.None, State.CurrentPopUp);
    }

    [Fact]
    public void DailyFree_ShownInTheMainMenuOfTheRunAfterTheFirstColoringPage()
    {
        Host.Start();
        // After a first coloring page, the next run opens daily free with Owl unlocked and prints
        // no exception.
        Run("click ANIMALS", "click animals_cat");

        Assert.DoesNotContain("Exception", Output(Restart));
        Assert.Equal(AppStateConfig.PopUp.DailyFree, State.CurrentPopUp);
        Assert.True(Prefs.LoadUnlockedImageStatus("Owl"));
    }

    [Fact]
    public void MyWorks_ListsSavedPagesNewestFirst()
    {
        // Notes.png has no matching page and is left out, and Cat is dated an hour back so Whale
        // comes first.
        foreach (string page in new[] { "Whale", "Notes", "Cat" })
        {
            File.WriteAllBytes(Path.Combine(MyWorksButtonController.SaveDirectory, page + ".png"), new Texture2D(4, 4).EncodeToPNG());
        }
        File.SetLastWriteTime(Path.Combine(MyWorksButtonController.SaveDirectory, "Cat.png"), DateTime.Now.AddHours(-1));
        Host.Start();
        Run("click MenuButton", "click MyWorks");

        Assert.Equal(new[] { "Whale", "Cat" }, State.MyWorksCategory.PageConfigList.Select(p => p.Name));
        Assert.True(Visible("sea_whale") && Visible("animals_cat") && !Visible("EmptyWorksText"));
    }

    [Fact]
    public void Premium_UnpaidByDefault()
    {
        Host.Start();
        // With no approved purchase, buying leaves VIP off and no loading overlay showing, and the
        // premium pop-up stays open.
        Run("click PremiumButton", "click BuyWeek");

        Assert.False(State.IsVIPEnabled || Prefs.LoadPremiumStatus() || Visible("Loading"));
        Assert.Equal(AppStateConfig.PopUp.Premium, State.CurrentPopUp);
    }

    [Fact]
    public void Premium_UserOpensVIPPagesWithoutAdsOrOffers()
    {
        Host.Start();
        TestStore.ApproveNextPurchase();
        Run("click PremiumButton", "click BuyYear", "click MenuButton", "click Settings");
        Assert.True(Visible("PremiumActiveText") && !Visible("GetPremium"));

        Run("click MenuButton", "click Gallery", "click SEA ANIMALS");
        Assert.False(Visible("sea_whale/Content/VIP"));
        // A premium user opens a VIP page straight into ColoringPage with no interstitial printed.
        string output = Output(() => Run("click sea_whale"));
        Assert.Equal("ColoringPage", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("interstitial", output);
    }

    [Fact]
    public void Premium_SavedWithoutSubscriptionIsRevokedAtStart()
    {
        Host.Start();
        // A premium flag saved with no subscription behind it is expected to be cleared within the
        // 16-second wait.
        Prefs.SavePremiumStatus(true);
        Restart();
        Run("wait 16");

        Assert.False(State.IsVIPEnabled || Prefs.LoadPremiumStatus());
        Assert.True(Visible("PremiumButton"));
    }

    [Fact]
    public void Purchaser_BuysAndRestoresAgainstTheStore()
    {
        Host.Start();
        Run("click MenuButton", "click Settings");
        // Unapproved, buying fails and restore reports it is not supported. Approved, the
        // subscription passes and the nonconsumable is unrecognized, and on iPhone restore passes.
        string output = Output(() => Run("click PurchaserBuySubscription", "click PurchaserRestore"));
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'subscription'", output);
        Assert.Contains("RestorePurchases FAIL. Not supported", output);

        TestStore.ApproveNextPurchase();
        Assert.Contains("ProcessPurchase: PASS. Product: 'subscription'", Output(() => Run("click PurchaserBuySubscription")));
        TestStore.ApproveNextPurchase();
        Assert.Contains("ProcessPurchase: FAIL. Unrecognized product: 'nonconsumable'", Output(() => Run("click PurchaserBuyNonConsumable")));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Contains("ProcessPurchase: PASS", Output(() => Run("click PurchaserRestore")));
    }

    [Fact]
    public void VIPPage_WithoutAVideoOffersPremium_UnlockedOneOpens()
    {
        Host.Start();
        // No rewarded video in stock.
        typeof(RewardBasedVideoAd).GetField("loaded", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(RewardBasedVideoAd.Instance, false);
        Run("click SEA ANIMALS", "click sea_whale");
        Assert.Equal(AppStateConfig.PopUp.Premium, State.CurrentPopUp);

        Prefs.UnlockImage("Whale");
        Run("click ClosePremium", "click sea_whale");
        Assert.Equal("ColoringPage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void VIPPage_DuringTheCooldownThePopUpCountsDown()
    {
        Host.Start();
        // An unlock time an hour ahead keeps the cooldown running, so the pop-up counts down from
        // 00:59 and hides the video button.
        Prefs.SaveTime("UnlockImage", DateTime.UtcNow.AddHours(1));
        Restart();
        Run("click SEA ANIMALS", "click sea_whale");

        Assert.Equal(AppStateConfig.PopUp.UnlockImage, State.CurrentPopUp);
        Assert.StartsWith("00:59:", Component<Text>("UnlockTimerText").text);
        Assert.False(Visible("UnlockWatchVideo"));
    }

    [Fact]
    public void Links_WebPageSkippedWhenTheAppTookOver()
    {
        Application.platform = RuntimePlatform.Android;
        Host.Start();
        Run("click MenuButton", "click Settings");
        string output = Output(() =>
        {
            // The click is followed by a pause signal and a second of engine time, so the
            // app-scheme link is printed and the https fallback is not.
            Component<Button>("FollowUs").onClick.Invoke();
            Engine.SendToAll("OnApplicationPause", true);
            Engine.RunSeconds(1);
        });

        Assert.Contains("instagram://", output);
        Assert.DoesNotContain("https://", output);
    }
}
