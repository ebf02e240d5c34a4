/*
 * Plays levels from start to finish. A level is started either through the picker's StartBtn or
 * through the startGame event, and time advances with Engine.Step and Engine.Run. The tests then
 * check spawned objects by tag, the win or loss, and the progress saved across TestGame.Restart.
 * Each test calls TestGame.Start itself, one of them with a fixed seed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Finds the live objects with this tag afresh on every call.
    /// </summary>
    static GameObject[] Live(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

    static void StartLevel(GameMode mode)
    {
        // The mode is set before the picker opens, and StartBtn then starts the selected level.
        GameData.curMode = mode;
        Messenger.Broadcast("ShowZombieLevel");
        Messenger<string>.Broadcast("ZombieLevelBtnResponse", "StartBtn");
    }

    [Fact]
    public void StartingAZombieLevelSpawnsItsFirstWaveAtBothPosAfterFourSeconds()
    {
        TestGame.Start();
        StartLevel(GameMode.ZombieMode);
        Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
        Assert.Equal(2, ZombieModeManager.needKillCount);
        // The first wave must arrive between 3.9 and 4.1 s, with one or two zombies, each placed
        // at BothPos1.
        Engine.Run(3.9f);
        Assert.Empty(Live("Zombie"));
        Engine.Run(0.2f);
        GameObject[] zombies = Live("Zombie");
        Assert.InRange(zombies.Length, 1, 2);
        Vector3 both = GameObject.FindGameObjectWithTag("BothPos1").transform.position;
        Assert.All(zombies, z => Assert.Equal(both, z.transform.position));
    }

    [Fact]
    public void StartingACompetitiveLevelSpawnsGangstersAtDistinctPoints()
    {
        TestGame.Start();
        StartLevel(GameMode.CompetitiveMode);
        Engine.Run(4.1f);
        GameObject[] gangsters = Live("Gangsters");
        Assert.InRange(gangsters.Length, 1, 2);
        Assert.Empty(Live("Zombie"));
        // Distinct x values mean that no two gangsters share a spawn point.
        Assert.Equal(gangsters.Length, gangsters.Select(g => g.transform.position.x).Distinct().Count());
    }

    [Fact]
    public void AWonLevelPaysItsRewardAndOpensTheNextLevel()
    {
        TestGame.Start();
        StartLevel(GameMode.CompetitiveMode);
        // Runs at most 1800 steps and stops as soon as the state leaves GAMEPLAY; every live
        // gangster is damaged on each step.
        for (int i = 0; i < 30 * 60 && GameData.gameState == GameState.GAMEPLAY; i++)
        {
            foreach (GameObject g in Live("Gangsters")) g.SendMessage("ApplyDamage", true, SendMessageOptions.RequireReceiver);
            Engine.Step();
        }

        Assert.Equal(GameState.GAMEOVER, GameData.gameState);
        Assert.True(GameOverC.bWin);
        Assert.True(MixedModeManager.totalRewardCoins > 0);
        // The reward must be added to the starting 2000 coins. After a restart only the
        // competitive level has moved on, to 2, and ModeC must then select that level.
        Assert.Equal(2000 + MixedModeManager.totalRewardCoins, GameData.coinCount);
        TestGame.Restart();
        Assert.Equal(new[] { 1, 2, 1 }, new[] { GameData.mapLv[0], GameData.mapCLv[0], GameData.mapMLv[0] });
        Messenger<string>.Broadcast("ZombieLevelBtnResponse", "ModeC");
        Assert.Equal(2, ZombieLevelC.curSelectLevel);
    }

    [Fact]
    public void AGangsterShootsThePlayerReloadingOnTheWayUntilTheGameIsLost()
    {
        // Seed 3 fixes the random choices. The startGame event and a hand-set GAMEPLAY state skip
        // the picker, and up to 3600 steps run until the player dies.
        SceneBuilder scene = TestGame.Start(seed: 3);
        int lost = 0;
        Messenger.AddListener("showGameOver", () => lost++);
        GameData.curMode = GameMode.CompetitiveMode;
        ZombieLevelC.curSelectLevel = 1;
        Messenger.Broadcast("startGame");
        GameData.gameState = GameState.GAMEPLAY;
        int mark = Engine.Lines.Count;
        for (int i = 0; i < 30 * 120 && !Player.bGameOver; i++) Engine.Step();

        Assert.True(Player.bGameOver);
        Assert.False(GameOverC.bWin);
        Assert.Equal(0f, Player.lifeValue);
        Assert.Equal(1, lost);
        Assert.Equal(GameState.GAMEOVER, GameData.gameState);
        Assert.Equal(1, GameData.mapCLv[0]);
        string[] lines = TestGame.LinesSince(mark);
        // Shot lines must appear both before and after the first reload clip, so the gangster
        // fires, reloads and fires again. The check reload > 0 also requires at least one line
        // before the reload.
        int reload = System.Array.FindIndex(lines, l => l.StartsWith("[anim]") && l.Contains("_reload"));
        Assert.True(reload > 0, "no reload clip played");
        Assert.Contains(lines.Take(reload), l => l.EndsWith("Shoot"));
        Assert.Contains(lines.Skip(reload), l => l.EndsWith("Shoot"));
        Assert.DoesNotContain(lines, l => l.StartsWith("[error]"));
    }
}
