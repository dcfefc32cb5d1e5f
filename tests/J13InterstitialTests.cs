/*
 * Opens the cat page, leaves it by the coloring back button, and checks the return to the main
 * menu and the printed interstitial.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class J13InterstitialTests : HostTest
{
    [Fact]
    public void J13_Interstitial_ShownBackOnTheMainMenu()
    {
        Host.Start();
        string output = MainMenuRulesTests.Output(() => Run("click ANIMALS", "click animals_cat", "click ColoringBack"));

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Contains("Ad: interstitial shown", output);
    }
}
