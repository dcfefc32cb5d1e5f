/*
 * Checks that a free page opens the coloring scene and becomes the current page, with unlock index
 * 1 as the first unlock on fresh data, and that its category's name shows.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class J07OpenPageTests : HostTest
{
    [Fact]
    public void J07_OpenPage_FreePageOpensTheColoringPage()
    {
        Host.Start();
        Run("click ANIMALS", "click animals_cat");

        Assert.Equal("ColoringPage", SceneManager.GetActiveScene().name);
        Assert.Equal("Cat", State.CurrentPage.Name);
        Assert.Equal(1, Singleton<PlayerPrefsManager>.Inst.LoadImageUnlockIndex("Cat"));
        Assert.Equal("Animals", Component<Text>("CategoryName").text);
    }
}
