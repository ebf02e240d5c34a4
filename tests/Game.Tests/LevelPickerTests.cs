/*
 * Drives the level picker through ShowZombieLevel and ZombieLevelBtnResponse and reads labels, box
 * sprites, rank markers and task text from the scene. Progress in slot 0 of mapLv, mapCLv and
 * mapMLv is set before the picker opens, because opening chooses the page from it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level picker: pages of 8, locks, ranks and the task text per mode.</summary>
public class LevelPickerTests
{
    readonly SceneBuilder scene = TestGame.Start();

    /// <summary>
    /// Sprite names of the eight boxes on the current page.
    /// </summary>
    string[] Boxes() { return Enumerable.Range(1, 8).Select(i => scene.Find("levelBoxs" + i).GetComponent<UISprite>().spriteName).ToArray(); }

    string Task() { return TestGame.Text(scene, "task"); }

    [Fact]
    public void OpensOnTheHighestLevelsPageWithRanksAndTask()
    {
        // With mapLv[0] = 10 the picker must open on the page that starts at level 9. Level 9 has
        // a stored rank of 4 and must show "A", with ranks2 on and ranks3 off.
        GameData.mapLv[0] = 10;
        PlayerPrefs.SetInt("mapRank1_1_9", 4);
        Messenger.Broadcast("ShowZombieLevel");
        Assert.Equal(GameState.GAMEZOMBIELEVEL, GameData.gameState);
        Assert.Equal("9", TestGame.Text(scene, "levels1"));
        Assert.Equal(new[] { "levelbox2", "levelbox3", "levelbox1", "levelbox1", "levelbox1", "levelbox1", "levelbox1", "levelbox1" }, Boxes());
        Assert.Equal("A", TestGame.Text(scene, "ranks1"));
        Assert.True(scene.Find("ranks2").active);
        Assert.False(scene.Find("ranks3").active);
        Assert.Equal("Kill 11 zombies", Task());
        Assert.Equal("Zombie Mode", TestGame.Text(scene, "modeName"));
    }

    [Fact]
    public void PagingStopsAtBothEndsAndOnlyUnlockedLevelsAreSelected()
    {
        // The page starting at 9 is the last one, so nextBtn stays on it. LevelBtn5 on that page
        // is level 13, which is locked, so the selection must stay at 10. Two preBtn presses must
        // stop at page 1.
        GameData.mapLv[0] = 10;
        Messenger.Broadcast("ShowZombieLevel");
        Messenger<string>.Broadcast("ZombieLevelBtnResponse", "nextBtn");
        Assert.Equal("9", TestGame.Text(scene, "levels1"));
        Messenger<string>.Broadcast("ZombieLevelBtnResponse", "LevelBtn5");
        Assert.Equal(10, ZombieLevelC.curSelectLevel);
        Messenger<string>.Broadcast("ZombieLevelBtnResponse", "preBtn");
        Messenger<string>.Broadcast("ZombieLevelBtnResponse", "preBtn");
        Assert.Equal("1", TestGame.Text(scene, "levels1"));
        Messenger<string>.Broadcast("ZombieLevelBtnResponse", "LevelBtn3");
        Assert.Equal(3, ZombieLevelC.curSelectLevel);
        Assert.Equal("levelbox3", Boxes()[2]);
        Assert.Equal("Kill 4 zombies", Task());
    }

    [Fact]
    public void EachModeTakesItsOwnLevelAndTask()
    {
        // Each mode takes its own progress array. A value of 29 in mapCLv gives a task of 30
        // gangsters, and the mixed task at mapMLv 9 is split between zombies and gangsters.
        GameData.mapCLv[0] = 29;
        GameData.mapMLv[0] = 9;
        Messenger.Broadcast("ShowZombieLevel");
        Messenger<string>.Broadcast("ZombieLevelBtnResponse", "ModeC");
        Assert.Equal(GameMode.CompetitiveMode, GameData.curMode);
        Assert.Equal("Kill 30 gangsters", Task());
        Assert.False(scene.Find("cSprite").active);
        Messenger<string>.Broadcast("ZombieLevelBtnResponse", "ModeM");
        Assert.Equal("Kill 7 zombies and 3 gangsters", Task());
        Assert.True(scene.Find("mSprites").active);
        Assert.True(scene.Find("ranks1").active);
        Assert.Equal("Mixed Mode", TestGame.Text(scene, "modeName"));

        int mark = Engine.Lines.Count;
        // The rank button must report the current mode's level, here 9, as the score.
        Messenger<string>.Broadcast("ZombieLevelBtnResponse", "RankBtn");
        Assert.Equal(new[] { "[android] leaderboard 11, score 9" }, TestGame.LinesSince(mark));
    }

    [Fact]
    public void BackReturnsToTheWeaponsPanel()
    {
        Messenger.Broadcast("ShowZombieLevel");
        Messenger<string>.Broadcast("ZombieLevelBtnResponse", "BackBtn");
        Assert.False(scene.Find("zombieLevelObj").active);
        Assert.Equal(GameState.GAMESWITCHWEAPONS, GameData.gameState);
    }
}
