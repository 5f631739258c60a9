using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests
{
    readonly StringWriter log = new StringWriter();

    public AdsTests() { Console.SetOut(log); }

    // The ads shown since the last look.
    string[] Shown()
    {
        var shown = log.ToString().Split('\n').Where(line => line.Contains(" shown")).ToArray();
        log.GetStringBuilder().Clear();
        return shown;
    }

    [Fact]
    public void PreloadShowsTheUnityAdsVideoAndLoadsTheMenu()
    {
        Preload.Main();
        Assert.Equal(new[] { "AdMob: smart_banner banner shown at BottomCenter", "Unity Ads: video shown" }, Shown());
        Assert.Equal("CS_StartMenu", Application.loadedLevelName);
    }
}
