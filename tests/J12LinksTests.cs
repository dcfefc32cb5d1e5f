/*
 * Checks the Settings links on Android: Output collects what the clicks write, and ContactUs and
 * FollowUs show up as OpenURL lines for a mail link, an app link and a web page.
 */
using UnityEngine;
using Xunit;

public class J12LinksTests : HostTest
{
    [Fact]
    public void J12_Links_OpenMailThenTheAppAndTheWebPage()
    {
        Application.platform = RuntimePlatform.Android;
        Host.Start();
        string output = MainMenuRulesTests.Output(() => Run("click MenuButton", "click Settings", "click ContactUs", "click FollowUs"));

        Assert.Contains("OpenURL: mailto:support@studio.example?subject=&body=", output);
        Assert.Contains("OpenURL: instagram://user?username=example.coloringbook", output);
        Assert.Contains("OpenURL: https://www.instagram.com/example.coloringbook/", output);
    }
}
