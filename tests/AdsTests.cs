using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using ChartboostSDK;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Ads and the stand-ins keep static state: the counter, the callbacks, the loaded interstitial.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdsTests
{
    readonly StringWriter log = new StringWriter();

    // Each test starts with no manager, no callback attached, no interstitial loaded and Unity Ads supported.
    public AdsTests()
    {
        if (Ads._instance)
            UnityEngine.Object.Destroy(Ads._instance.gameObject);
        Ads.counter = 0;
        // Nulling the public static fields of these two classes detaches whatever callbacks an
        // earlier manager attached; both classes hold only Action fields.
        foreach (var type in new[] { typeof(AdMobAndroidManager), typeof(Chartboost) })
            foreach (var field in type.GetFields())
                field.SetValue(null, null);
        if (AdMobAndroid.isInterstitalReady())
            AdMobAndroid.displayInterstital();
        Advertisement.isSupported = true;
        // Redirected last, so the leftover interstitial's log line above does not reach this
        // test's buffer.
        Console.SetOut(log);
    }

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

    [Fact]
    public void InstanceTakesTheSceneOneOrCreatesOneAndOutlivesSceneLoads()
    {
        var scene = new GameObject("Scene");
        var placed = scene.AddComponent<Ads>();
        var other = new GameObject("Other");
        Assert.Same(placed, Ads.Instance);
        Assert.Equal("Admanager", scene.name);

        Application.LoadLevel("Level");
        Assert.Same(placed, Ads.Instance);
        Assert.False(other);

        UnityEngine.Object.Destroy(scene);
        var created = Ads.Instance;
        Assert.NotSame(placed, created);
        Assert.Equal("Admanager", created.gameObject.name);

        // One placed in Preload outlives the menu load of its own Start, with Instance untouched.
        Application.LoadLevel("Preload");
        var preloaded = new GameObject("Preload").AddComponent<Ads>();
        // Start is non-public, so it is reached by reflection; unlike Preload.Main, this loop does
        // not advance Time between waits.
        var start = (IEnumerator)typeof(Ads).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(preloaded, null);
        while (start.MoveNext()) { }
        Assert.Equal("CS_StartMenu", Application.loadedLevelName);
        // True means the preloaded manager's object survived the CS_StartMenu load its own Start
        // triggered.
        Assert.True(preloaded);
    }

    [Fact]
    public void StartWithoutUnityAdsWaitsOutTheTimeoutThenFallsBackToChartboost()
    {
        Advertisement.isSupported = false;
        float shownAt = 0;
        Chartboost.didDismissInterstitial += location => shownAt = Time.timeSinceLevelLoad;
        Preload.Main();
        // 16 is the sum of the WaitForSeconds times that Preload.Main added before Chartboost was
        // shown.
        Assert.Equal(16, shownAt);
        Assert.Contains("Unity Ads failed to initialize in a timely manner.", log.ToString());
        Assert.Equal("Chartboost: interstitial shown at Default", Shown().Last());
        Assert.Equal("CS_StartMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ShowInterstitialShowsOnlyALoadedOneAndRequestsTheNextEitherWay()
    {
        Ads.Instance.showInterstitial();
        Assert.Empty(Shown());
        Ads.Instance.showInterstitial();
        Assert.Equal(new[] { "AdMob: interstitial shown" }, Shown());
        Assert.Equal(2, Ads.counter);
    }

    [Fact]
    public void AfterTheAdMobInterstitialUnityAdsAndChartboostAlternate()
    {
        Preload.Main();
        Shown();
        for (int i = 0; i < 4; i++)
            Ads.Instance.showInterstitial();
        var pair = new[] { "AdMob: interstitial shown", "Unity Ads: video shown", "AdMob: interstitial shown", "Chartboost: interstitial shown at HomeScreen" };
        // Four calls log eight lines: each call shows the AdMob interstitial, followed by Unity
        // Ads or Chartboost in turn.
        Assert.Equal(pair.Concat(pair), Shown());

        // A manager destroyed and made again leaves none of its callbacks behind.
        UnityEngine.Object.Destroy(Ads.Instance.gameObject);
        Preload.Main();
        Shown();
        Ads.Instance.showInterstitial();
        // The fresh manager's first call pairs AdMob with Unity Ads, just as the first manager's
        // first call did.
        Assert.Equal(new[] { "AdMob: interstitial shown", "Unity Ads: video shown" }, Shown());
    }

    [Fact]
    public void ShowUnityFallsBackToChartboostAndShowChartboostShowsHomeScreen()
    {
        Preload.Main();
        Shown();
        Ads.Instance.showUnity();
        Advertisement.isSupported = false;
        // Once Unity Ads is unsupported it is never ready, so showUnity falls back to Chartboost
        // at Default, while showChartboost uses HomeScreen.
        Ads.Instance.showUnity();
        Ads.Instance.showChartboost();
        Assert.Equal(new[] { "Unity Ads: video shown", "Chartboost: interstitial shown at Default", "Chartboost: interstitial shown at HomeScreen" }, Shown());
    }

    [Fact]
    public void ChartboostAndAdMobCallbacksLeaveOnlyPreloadForTheMenu()
    {
        Preload.Main();
        // These delegates are invoked directly and would throw if no handler were attached, so
        // Preload.Main must run first to let the manager attach them.
        foreach (var raise in new Action[] {
            () => Chartboost.didFailToLoadInterstitial(CBLocation.Default, default),
            () => Chartboost.didDismissInterstitial(CBLocation.Default),
            () => Chartboost.didClickInterstitial(CBLocation.Default),
            () => AdMobAndroidManager.interstitialLeavingApplicationEvent() })
        {
            // Each callback is raised twice: right after Preload loads, where it moves on to
            // CS_StartMenu, and after Level loads, where the current level is left alone.
            Application.LoadLevel("Preload");
            raise();
            Assert.Equal("CS_StartMenu", Application.loadedLevelName);
            Application.LoadLevel("Level");
            raise();
            Assert.Equal("Level", Application.loadedLevelName);
        }
    }
}
