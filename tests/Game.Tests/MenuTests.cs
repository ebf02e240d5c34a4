/*
 * Checks the settings, game mode and map screens, the Escape key and the Android calls, all driven
 * through the Messenger events the screens listen to. Saving is tested with TestGame.Restart: a
 * value survives only if the screen's close or unlock step stored it. Android and ad effects are
 * observed as lines in Engine.Lines.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Settings, game mode, map, back key and the Android side.</summary>
public class MenuTests
{
    readonly SceneBuilder scene = TestGame.Start();

    /// <summary>
    /// Active flag of the scene object with this name.
    /// </summary>
    static bool Shown(SceneBuilder scene, string field) { return scene.Find(field).active; }

    [Fact]
    public void SettingsFlipSoundAndSaveSensitivityOnClose()
    {
        // The ShowStore listener is added after WPBtn, so only screens opened later are recorded.
        // Closing settings must then open GAMESWITCHWEAPONS exactly once.
        var opened = new List<GameState>();
        Messenger<string>.Broadcast("ResponseStoreBtn", "WPBtn");
        Messenger<GameState>.AddListener("ShowStore", opened.Add);
        Messenger<string>.Broadcast("ResponseStoreBtn", "SettingBtn");
        Assert.Equal(GameState.GAMESETTING, GameData.gameState);
        Assert.True(Shown(scene, "musicOn"));

        Messenger<string>.Broadcast("SettingBtnResponse", "MusicOnBtn");
        Assert.False(GameData.isSound);
        Assert.True(Shown(scene, "musicOff"));
        Assert.False(Shown(scene, "musicOn"));
        Messenger<string>.Broadcast("SettingBtnResponse", "MusicOffBtn");
        Assert.True(GameData.isSound);

        // Program.Set changes the slider and GameData at once, but a restart before CloseBtn
        // brings back 0.5, so only closing the screen saves the sensitivity.
        Assert.True(Program.Set(scene, "sensitivity", "0.3"));
        Assert.Equal(0.3f, GameData.sensitivityValue);
        TestGame.Restart();
        Assert.Equal(0.5f, GameData.sensitivityValue);
        GameData.sensitivityValue = 0.3f;
        Messenger<string>.Broadcast("SettingBtnResponse", "CloseBtn");
        TestGame.Restart();
        Assert.Equal(0.3f, GameData.sensitivityValue);
        Assert.Equal(new[] { GameState.GAMESWITCHWEAPONS }, opened);
        Assert.False(Shown(scene, "setting"));
    }

    [Fact]
    public void ModeAndItsPanelFollowThePopupAndCloseSavesAll()
    {
        Messenger.Broadcast("ShowMode");
        Assert.Equal(GameData.zMode, scene.Find("popUpList").GetComponent<UIPopupList>().selection);
        Assert.True(Shown(scene, "zMode"));

        // Choosing mixed in the popup must switch curMode and show only the mixed panel.
        Program.Set(scene, "popUpList", GameData.mMode);
        Assert.Equal(GameMode.MixedMode, GameData.curMode);
        Assert.True(Shown(scene, "mMode"));
        Assert.False(Shown(scene, "zMode"));
        Assert.False(Shown(scene, "cMode"));

        // A slider value of 0.5 gives 51 and a value of 1 gives 101; both match value × 100 + 1.
        Program.Set(scene, "mtUISlider", "0.5");
        Assert.Equal(51, GameData.mixedIntelligent);
        Assert.Equal("Enemy AI:51", TestGame.Text(scene, "mtAi"));
        Program.Set(scene, "ctUISlider", "1");
        Assert.Equal(101, GameData.terroristsIntelligent);

        // AddBtn1 must raise the mixed count from 10 to 11. CloseBtn must save the mode, both AI
        // levels and the count, which the restart then confirms.
        Messenger<string>.Broadcast("ModeBtnResponse", "AddBtn1");
        Assert.Equal("11", TestGame.Text(scene, "mTCount"));
        Messenger<string>.Broadcast("ModeBtnResponse", "CloseBtn");
        TestGame.Restart();
        Assert.Equal(GameMode.MixedMode, GameData.curMode);
        Assert.Equal(51, GameData.mixedIntelligent);
        Assert.Equal(101, GameData.terroristsIntelligent);
        Assert.Equal(11, GameData.mixedModeGCount);
    }

    [Fact]
    public void EnemyCountsStayWithinOneToFifty()
    {
        Messenger.Broadcast("ShowMode");
        // Sixty presses in each direction must stop at the bounds. AddBtn and ReduceBtn move the
        // competitive count (cTCount) and stop at 50; the buttons with the 1 suffix move the mixed
        // count (mTCount) and stop at 1. One press back must then show 49 and 2.
        for (int i = 0; i < 60; i++) Messenger<string>.Broadcast("ModeBtnResponse", "AddBtn");
        for (int i = 0; i < 60; i++) Messenger<string>.Broadcast("ModeBtnResponse", "ReduceBtn1");
        Assert.Equal(50, GameData.competitiveModeGCount);
        Assert.Equal(1, GameData.mixedModeGCount);
        Messenger<string>.Broadcast("ModeBtnResponse", "ReduceBtn");
        Messenger<string>.Broadcast("ModeBtnResponse", "AddBtn1");
        Assert.Equal("49", TestGame.Text(scene, "cTCount"));
        Assert.Equal("2", TestGame.Text(scene, "mTCount"));
    }

    [Fact]
    public void AnUnlockedMapBecomesCurrentALockedOneShowsItsPrice()
    {
        // A locked map is previewed but not selected, so curMap stays 1 while its price of 2500
        // and the unlock button are shown. With 3000 coins the unlock must pay 2500, leaving 500,
        // select map 3 and save it in slot 2 of mapBActivate.
        Messenger<bool>.Broadcast("ShowMap", true);
        Assert.Equal(GameState.GAMEMAP, GameData.gameState);
        Messenger<string>.Broadcast("MapBtnResponse", "mapBtn3");
        Assert.Equal(1, GameData.curMap);
        Assert.Equal("2500", TestGame.Text(scene, "mapPrice"));
        Assert.True(Shown(scene, "unlockBtn"));
        Assert.Equal("map3", scene.Find("selectedMap").GetComponent<UISprite>().spriteName);

        GameData.saveCoinCount(3000);
        Messenger<string>.Broadcast("MapBtnResponse", "UnlockBtn");
        Assert.Equal(3, GameData.curMap);
        Assert.Equal(500, GameData.coinCount);
        Assert.False(Shown(scene, "unlockBtn"));
        TestGame.Restart();
        Assert.True(GameData.mapBActivate[2]);
    }

    [Fact]
    public void UnlockingAMapWithoutCoinsOpensTheNoCoinsDialog()
    {
        // With the starting 2000 coins, unlocking map 5 must open the no-coins dialog and change
        // neither the coins nor the map's flag.
        Messenger<bool>.Broadcast("ShowMap", true);
        Messenger<string>.Broadcast("MapBtnResponse", "mapBtn5");
        Messenger<string>.Broadcast("MapBtnResponse", "UnlockBtn");
        Assert.Equal(GameState.GAMENOCOINS, GameData.gameState);
        Assert.True(Shown(scene, "noCoinsObj"));
        Assert.False(GameData.mapBActivate[4]);
        Assert.Equal(2000, GameData.coinCount);
    }

    [Fact]
    public void TheBackKeySendsTheCloseButtonOfTheScreenInFront()
    {
        var sent = new List<string>();
        // Escape target for each screen; the shop and the map share the store's back button.
        var expected = new Dictionary<GameState, string>
        {
            { GameState.GAMEPLAY, "ResponsePlayBtn BackBtn" }, { GameState.GAMERECOMMAND, "RecommendBtnResponse CloseBtn" },
            { GameState.GAMESETTING, "SettingBtnResponse CloseBtn" }, { GameState.GAMEMODE, "ModeBtnResponse CloseBtn" },
            { GameState.GAMESHOP, "ResponseStoreBtn BackBtn" }, { GameState.GAMEMAP, "ResponseStoreBtn BackBtn" },
            { GameState.GAMEOVER, "ResponseGameOverBtn CBtn" }, { GameState.GAMEPAUSE, "PauseBtnResponse CBtn" },
            { GameState.GAMEZOMBIELEVEL, "ZombieLevelBtnResponse BackBtn" }, { GameState.GAMEFIRST, "FirstBtnResponse ExitBtn" },
        };
        // Records every button event as its event name followed by the button.
        foreach (string ev in new[] { "ResponsePlayBtn", "RecommendBtnResponse", "SettingBtnResponse", "ModeBtnResponse", "ResponseStoreBtn",
                 "ResponseGameOverBtn", "PauseBtnResponse", "ZombieLevelBtnResponse", "FirstBtnResponse" })
            Messenger<string>.AddListener(ev, b => sent.Add(ev + " " + b));
        foreach (var p in expected)
        {
            sent.Clear();
            // The screens' own handlers also run on these events and may change the state, so each
            // case sets its own state before the key press.
            GameData.gameState = p.Key;
            Input.Press(KeyCode.Escape);
            Engine.Step();
            Assert.Equal(new[] { p.Value }, sent);
        }
        sent.Clear();
        // With Lead.bLead2 set, Escape in the shop must send nothing.
        Lead.bLead2 = true;
        GameData.gameState = GameState.GAMESHOP;
        Input.Press(KeyCode.Escape);
        Engine.Step();
        Assert.Empty(sent);
    }

    [Fact]
    public void TheAndroidSideGetsTheHighestLevelAndItsBoard()
    {
        GameData.mapLv[3] = 7;
        GameData.mapCLv[1] = 9;
        GameData.curMap = 2;
        int mark = Engine.Lines.Count;
        // The lines must come in broadcast order. JBBtn reports 9, the largest level set here,
        // both CjBtn presses report 7, and the map's ExitBtn must show an interstitial ad before
        // the exit dialog.
        Messenger<string>.Broadcast("ResponseStoreBtn", "JBBtn");
        Messenger<string>.Broadcast("ResponseStoreBtn", "CjBtn");
        Messenger<string>.Broadcast("MapBtnResponse", "CjBtn");
        Messenger<string>.Broadcast("MapBtnResponse", "RankBtn");
        Messenger<string>.Broadcast("ResponseStoreBtn", "ShareBtn");
        Messenger<string>.Broadcast("ResponseStoreBtn", "SniperBtn");
        Messenger<string>.Broadcast("MapBtnResponse", "MoreBtn");
        Messenger<string>.Broadcast("MapBtnResponse", "ExitBtn");
        Assert.Equal(new[]
        {
            "[android] achievements, score 9", "[android] achievements, score 7", "[android] achievements, score 7",
            "[android] leaderboard 2, score 1", "[android] share", "[android] download com.sniper.spgw", "[android] more games",
            "[ads] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", "[android] exit dialog",
        }, TestGame.LinesSince(mark));
    }
}
