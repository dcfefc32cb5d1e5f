/*
 * Checks the first start: the main menu scene with the gallery title, its categories, premium
 * button and watermark, and a run count and premium pop-up version of 1 on fresh data.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class J01StartTests : HostTest
{
    [Fact]
    public void J01_Start_ShowsTheGalleryWithItsCategories()
    {
        Host.Start();

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal("Gallery", Component<Text>("Title").text);
        Assert.True(Visible("ANIMALS") && Visible("SEA ANIMALS"));
        Assert.True(Visible("PremiumButton") && Visible("Watermark"));
        Assert.Equal(1, Singleton<PlayerPrefsManager>.Inst.LoadNumberOfRuns());
        Assert.Equal(1, Singleton<PlayerPrefsManager>.Inst.LoadPremiumPopupVersion());
    }
}
