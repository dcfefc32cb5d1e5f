/*
 * Follows first-run analytics. Quitting before any action leaves the tracked flag off, while
 * opening a page and then losing focus sets it. The palettes screen opened afterwards logs a
 * screen visit but no palettes_screen_opened event.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class J25AnalyticsTests : HostTest
{
    [Fact]
    public void J25_Analytics_FirstRunEventsEndWhenASessionThatSentOneLosesFocus()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Host.Start();
            Run("quit");
            Assert.False(Singleton<PlayerPrefsManager>.Inst.LoadFirstRunActionsTracked());
            Run("click ANIMALS", "click animals_cat");
            // Losing focus is sent to every object, as the platform would on leaving the app.
            Engine.SendToAll("OnApplicationFocus", false);
            Assert.True(Singleton<PlayerPrefsManager>.Inst.LoadFirstRunActionsTracked());
            Run("click Palettes");
        }
        finally
        {
            Console.SetOut(console);
        }
        string log = output.ToString();
        Assert.Contains("action_number=2, action=image_opened, details=Cat}", log);
        Assert.Contains("screen_visit {screen=Palettes}", log);
        Assert.Contains("popup_opened {popup=None}", log);
        Assert.DoesNotContain("palettes_screen_opened", log);
    }
}
