using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's state is static (GameData, the event table, the scene): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the game for each test: an empty PlayerPrefs folder, a new event table
/// and, with Start, the host's scene after its first frame.</summary>
static class TestGame
{
    public static void Fresh(int seed = 1)
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Engine.Output = null;
        Engine.Reset(seed);
        MessengerInternal.eventTable.Clear();
        Restart();
        GameData.gameState = GameState.GAMEFIRST;
        GameData.isSound = true;
        GameData.curMap = 1;
        Lead.bLead = Lead.bLead2 = Lead.bFirstLead2 = false;
        StoreC.bEquipedGun = false;
        StoreC.wpType = WPType.ALLWP;
        Player.bGameOver = false;
        Player.lifeValue = 100f;
        ZombieModeManager.crystalBlood = 0;
        GameOverC.bWin = false;
        ZombieLevelC.curSelectLevel = 0;
        GangsterCS.gangsterPoints = GangsterCS.hidePoints = null;
        GangsterCS.playerObj = null;
        GangsterCS.towardPlayer = null;
        GangsterCS.fightingGCount = GangsterCS.randomWalkGCount = GangsterCS.hideGCount = 0;
        GangsterCS.ResetGangster();
        AdsWL.listUrl = string.Empty;
        AdsWL.gameWLManager = new GameWLManager();
        Ads.showAdsCount = 0;
        ChartboostSDK.Chartboost.Clear();
    }

    /// <summary>What a restart does to the progress: read again from the PlayerPrefs file.</summary>
    public static void Restart()
    {
        PlayerPrefs.Reload();
        GameData.Load();
    }

    public static SceneBuilder Start(int seed = 1)
    {
        Fresh(seed);
        SceneBuilder scene = SceneBuilder.Build();
        Engine.Step();
        return scene;
    }

    /// <summary>The lines printed since the mark, e.g. the sounds a call played.</summary>
    public static string[] LinesSince(int mark) { return Engine.Lines.Skip(mark).ToArray(); }

    public static string Text(SceneBuilder scene, string field) { return scene.Find(field).GetComponent<UILabel>().text; }
}
