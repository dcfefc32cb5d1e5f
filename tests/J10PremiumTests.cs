/*
 * Checks a premium purchase with the offer group fixed by saved prefs: the premium pop-up shows
 * its offer. An approved month purchase turns premium on, saves it and reloads the menu without
 * the premium button, watermark or loading screen.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class J10PremiumTests : HostTest
{
    [Fact]
    public void J10_Premium_ApprovedPurchaseTurnsPremiumOnAndReloads()
    {
        // These plain prefs are saved before the start so that it reads them as the stored pop-up
        // version and group.
        PlayerPrefs.SetInt("PremiumPopupVersion", 1);
        PlayerPrefs.SetInt("PremiumIsSecond", 1);
        PlayerPrefs.Save();
        // With no one drawn into the second group now, only the saved group can show its offer.
        Resources.Load<AppStateConfig>("AppState").Set("secondPremiumPopupShowingPercent", 0);
        Host.Start();
        Run("click PremiumButton");
        Assert.Equal(AppStateConfig.PopUp.Premium, State.CurrentPopUp);
        Assert.Equal("Unlock everything with premium", Component<Text>("Offer").text);

        MainMenuController menu = Singleton<MainMenuController>.Inst;
        TestStore.ApproveNextPurchase();
        Run("click BuyMonth");

        Assert.True(State.IsVIPEnabled && Singleton<PlayerPrefsManager>.Inst.LoadPremiumStatus());
        // The controller fetched before the purchase now compares equal to null, as a destroyed
        // Unity object does, so the reload replaced the menu.
        Assert.True(menu == null);
        Assert.False(Visible("PremiumButton") || Visible("Watermark") || Visible("Loading"));
    }
}
