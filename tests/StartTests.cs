/*
 * Launches the splash scene, advances one frame, then checks what was drawn, loaded, logged and
 * stored in PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The first scene: the splash, and the expiry check that ends every start.</summary>
public class StartTests
{
    [Fact]
    public void SplashDrawsARandomTextureWhileMainLoads()
    {
        App.Launch("Splash");
        Host.Frame();
        Assert.Contains(Host.Drawn, d => d == "texture:Splash1" || d == "texture:Splash2");
        Assert.Equal(45, Application.targetFrameRate);
        Assert.Equal("Main", Host.Loading);
    }

    [Fact]
    public void ExpiredTrialQuitsAtOnceAndCountsUses()
    {
        // This launch's data is passed to the second launch, and after both frames UseCount must
        // read 2.
        var data = App.Launch("Splash");
        Host.Frame();
        Assert.True(Host.Quit);
        Assert.DoesNotContain(Host.Log, l => l.Contains("modify date"));
        App.Launch("Splash", data);
        Host.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("UseCount"));
        Assert.Equal(DateTime.Today, DateTime.Parse(PlayerPrefs.GetString("LastRunDate")));
    }

    [Fact]
    public void ClockSetBackQuitsInStartAndKeepsTheLastRunDate()
    {
        App.Launch("Splash");
        // Writing a date three days ahead after launch but before the first frame makes that frame
        // see a clock set back.
        var later = DateTime.Today.AddDays(3).ToString();
        PlayerPrefs.SetString("LastRunDate", later);
        Host.Frame();
        Assert.True(Host.Quit);
        Assert.Contains("Error: modify date,quit", Host.Log);
        // The future date must survive rather than be replaced by today.
        Assert.Equal(later, PlayerPrefs.GetString("LastRunDate"));
    }
}
