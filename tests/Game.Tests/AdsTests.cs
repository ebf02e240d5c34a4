using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Ads and the cross-promotion buttons.</summary>
public class AdsTests
{
    [Fact]
    public void TheBannerLoadsInterstitialsRotateAndChartboostFillsIn()
    {
        TestGame.Start();
        Assert.Contains("[ads] banner YOUR_BANNER_AD_UNIT_ID loaded", Engine.Lines);
        int mark = Engine.Lines.Count;
        Ads.ads.showAllAds();
        Ads.ads.showAdMobInterstitial();
        Engine.Step();
        Ads.ads.showAdMobInterstitial();
        Ads.ads.showChartboost();
        Ads.ads.displayAdmob();
        Assert.Equal(new[]
        {
            "[ads] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown",
            "[ads] chartboost interstitial Default not ready",
            "[ads] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown",
            "[ads] chartboost interstitial Default shown",
            "[ads] banner shown",
        }, TestGame.LinesSince(mark));
        Assert.Equal(1, Ads.showAdsCount);
    }

    static string SampleList()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "stubs", "promotion", "WL.xml"))) dir = Path.GetDirectoryName(dir);
        return new Uri(Path.Combine(dir, "stubs", "promotion", "WL.xml")).ToString();
    }

    static SceneBuilder Launch()
    {
        Engine.Reset(1);
        // Clearing the table drops the listeners registered by an earlier launch.
        MessengerInternal.eventTable.Clear();
        AdsWL.gameWLManager = new GameWLManager();
        SceneBuilder scene = SceneBuilder.Build();
        Engine.Step();
        return scene;
    }

    static string[] Tap(float x, float y)
    {
        int mark = Engine.Lines.Count;
        GUI.Tap(x, y);
        Engine.Step();
        return TestGame.LinesSince(mark);
    }

    [Fact]
    public void TheListIsFetchedItsImagesScaledAndItsButtonsShownPerScreen()
    {
        TestGame.Fresh();
        AdsWL.listUrl = SampleList();
        Launch();
        Assert.True(File.Exists(new FileManager().PathForFile("WL.wat")));
        var button = (GameWL)AdsWL.gameWLManager.gameWLS[0];
        var full = (GameWL)AdsWL.gameWLManager.gameWLS[1];
        Assert.Equal(60, button.texture.width);
        Assert.Equal(120, full.texture.width);

        Assert.Contains("[android] download com.example.moregames", Tap(30, 410));
        GameData.gameState = GameState.GAMEPLAY;
        // During gameplay the same tap yields no lines at all, so the button does not respond on
        // that screen.
        Assert.Empty(Tap(30, 410));
        GameData.gameState = GameState.GAMEMENU;
        Assert.Contains("[android] download com.example.moregames", Tap(30, 20));

        // With an empty address, the manager still ends up with two entries and a button image 60
        // pixels wide.
        AdsWL.listUrl = string.Empty;
        Launch();
        Assert.Equal(2, AdsWL.gameWLManager.gameWLS.Count);
        Assert.Equal(60, ((GameWL)AdsWL.gameWLManager.gameWLS[0]).texture.width);
    }

    [Fact]
    public void TheFullScreenAdComesByIntervalAndCountAndATapOpensItsLink()
    {
        TestGame.Fresh();
        AdsWL.listUrl = SampleList();
        Launch();
        var full = (GameWL)AdsWL.gameWLManager.gameWLS[1];
        AdsWL.gameWLManager.gameWLS.Insert(1, new GameWL { adtype = 1, texture = full.texture, package = "http://localhost/other" });
        Assert.Equal(1, full.hasShowCount);
        Assert.Equal(new[] { "[url] open http://localhost/promotion" }, Tap(350, 270));
        Assert.Empty(Tap(450, 200));
        Assert.Empty(Tap(350, 270));
        // The ad has been shown once. After 29 more seconds the count is still 1, and after 31
        // seconds in all it shows again, so its interval lies between those two times.
        Engine.Run(29f);
        Assert.Equal(1, full.hasShowCount);
        Engine.Run(2f);
        Assert.Equal(2, full.hasShowCount);
        // After a tap at this point, 31 seconds pass without another showing and the ad area no
        // longer answers taps.
        Tap(450, 200);
        Engine.Run(31f);
        Assert.Equal(2, full.hasShowCount);
        Assert.Empty(Tap(350, 270));
    }
}
