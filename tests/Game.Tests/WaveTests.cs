/*
 * Tests for the zombie and gangster waves. Each test triggers a wave through Messenger broadcasts,
 * advances the engine clock by Run or Step, then counts the spawned clones by name or tag and the
 * radar dots under the manager's play GUI. A wave's enemies appear about four seconds after it
 * starts. The seed is fixed at 1, so random wave sizes repeat from run to run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Zombie and gangster waves, the gangster fight and the crystal.</summary>
public class WaveTests
{
    /// <summary>
    /// xUnit creates a new instance per test, so each test gets a fresh game. The constructor then
    /// puts the game in play, because the wave code spawns nothing in other states.
    /// </summary>
    readonly SceneBuilder scene = TestGame.Start();

    public WaveTests() { GameData.gameState = GameState.GAMEPLAY; }

    /// <summary>
    /// Unity names an instantiated object after its prefab with "(Clone)" appended, so this matches
    /// only the spawned copies.
    /// </summary>
    static GameObject[] Named(string prefab) { return Engine.SceneObjects.Where(g => g.name == prefab + "(Clone)").ToArray(); }

    static GameObject[] Zombies() { return GameObject.FindGameObjectsWithTag(ZombieModeManager.ZombieTag); }

    /// <summary>
    /// Each radar dot is a child of the zombie manager's play GUI, so counting the children counts
    /// the dots.
    /// </summary>
    Transform[] Dots() { return scene.Find("ZombieModeManager.playGui").transform.Cast<Transform>().ToArray(); }

    [Fact]
    public void AZombieWaveComesAtBothPosAfterFourSecondsWithItsRadarDots()
    {
        GameData.saveBRadar(true);
        ZombieLevelC.curSelectLevel = 29;
        // The kill target is the level index plus one, so level 29 needs 30 kills. The crystal
        // starts at 100, and one destroy effect and one spawn effect appear at once.
        Messenger.Broadcast("CreateZombie");
        Assert.Equal(30, ZombieModeManager.needKillCount);
        Assert.Equal(100f, ZombieModeManager.crystalBlood);
        Assert.Single(Named("destroyEffect"));
        Assert.Single(Named("bothEffect"));
        // At 3.9 seconds nothing has spawned yet. At 4.2 seconds there are 1 to 3 zombie1 clones,
        // each with one dot at the same local position.
        Engine.Run(3.9f);
        Assert.Empty(Zombies());
        Engine.Run(0.3f);
        GameObject[] zombies = Named("zombie1");
        Assert.InRange(zombies.Length, 1, 3);
        Assert.Equal(zombies.Length, Dots().Length);
        Assert.All(Dots(), d => Assert.Equal(new Vector3(300, -270, 2.109206f), d.localPosition));

        // Starting the next wave removes the old dots and takes the wave number to 2.
        Messenger.Broadcast("CreateZombieEx");
        Assert.Empty(Dots());
        Assert.Equal(2, ZombieModeManager.curWave);
    }

    [Fact]
    public void KillTargetsCycleFromOneToThirtyAndTheLastKillsAreBosses()
    {
        var targets = new List<int>();
        foreach (int level in new[] { 0, 29, 30 })
        {
            ZombieLevelC.curSelectLevel = level;
            Messenger.Broadcast("CreateZombie");
            targets.Add(ZombieModeManager.needKillCount);
        }
        // The targets repeat every 30 levels: level 0 needs 1 kill, level 29 needs 30, and level
        // 30 needs 1 again.
        Assert.Equal(new[] { 1, 30, 1 }, targets);

        ZombieLevelC.curSelectLevel = 9;
        Messenger.Broadcast("CreateZombie");
        // Outside GAMEPLAY the wave's spawn does not happen. Back in play with 9 of 10 kills made,
        // the next wave brings only one enemy, the boss.
        GameData.gameState = GameState.GAMEZOMBIELEVEL;
        Engine.Run(4.1f);
        Assert.Empty(Zombies());
        GameData.gameState = GameState.GAMEPLAY;
        ZombieModeManager.killedCount = 9;
        Messenger.Broadcast("CreateZombieEx");
        Engine.Run(4.1f);
        Assert.Single(Named("boss"));
        Assert.Single(Zombies());
    }

    [Fact]
    public void TheCrystalsDefenseHasAFloor()
    {
        Messenger.Broadcast("CreateZombie");
        // With the default multiplier the crystal's defense is 0.3. A multiplier of 0.1 gives 0.2,
        // the floor. The multiplier is read when the wave is created, which is why resetting it
        // afterward does not change the asserted value.
        Assert.Equal(0.3f, ZombieModeManager.crystalDefense, 5);
        GameData.defensePowerxs = 0.1f;
        Messenger.Broadcast("CreateZombie");
        GameData.defensePowerxs = 1f;
        Assert.Equal(0.2f, ZombieModeManager.crystalDefense, 5);
    }

    [Fact]
    public void TheMixedModeSpawnsGangstersThenZombie1ThenZombie2()
    {
        // In mixed mode at level 9, the first wave has 1 or 2 gangsters and no zombies. It has no
        // radar dots either, because the radar was not bought.
        GameData.curMode = GameMode.MixedMode;
        ZombieLevelC.curSelectLevel = 9;
        Messenger.Broadcast("CreateGangstersOnMixedMode");
        Engine.Run(4.1f);
        Assert.InRange(Named("ganster").Length + Named("ganster2").Length, 1, 2);
        Assert.Empty(Zombies());
        Assert.Equal(0, scene.Find("MixedModeManager.playGui").transform.childCount);

        // After 3 kills the next wave brings zombie1, and after 9 kills only a single zombie2
        // comes.
        MixedModeManager.killedCount = 3;
        Messenger.Broadcast("CreateGangstersExOnMixedMode");
        Engine.Run(4.1f);
        Assert.InRange(Named("zombie1").Length, 1, 2);
        Assert.Equal(2, MixedModeManager.curWave);

        MixedModeManager.killedCount = 9;
        Messenger.Broadcast("CreateGangstersExOnMixedMode");
        Engine.Run(4.1f);
        Assert.Single(Named("zombie2"));
    }

    [Fact]
    public void GangstersOfAWaveStandAtDistinctPointsWithRadarDots()
    {
        GameData.saveBRadar(true);
        GameData.curMode = GameMode.CompetitiveMode;
        ZombieLevelC.curSelectLevel = 20;
        Messenger.Broadcast("CreateGangstersOnMixedMode");
        var sizes = new HashSet<int>();
        // Over six waves every wave has 1 or 2 gangsters. Two gangsters always stand more than 5
        // units apart, and each gangster gets one dot. Finding both sizes (sizes.Count is 2) shows
        // that the size varies with seed 1.
        for (int wave = 0; wave < 6; wave++)
        {
            Engine.Run(4.1f);
            GameObject[] gangsters = GameObject.FindGameObjectsWithTag("Gangsters");
            sizes.Add(gangsters.Length);
            Assert.InRange(gangsters.Length, 1, 2);
            if (gangsters.Length == 2)
                Assert.True(Vector3.Distance(gangsters[0].transform.position, gangsters[1].transform.position) > 5f);
            Assert.Equal(gangsters.Length, scene.Find("MixedModeManager.playGui").transform.childCount);
            // Clears the previous wave's effects before the next wave starts.
            GameData.ClearEffect();
            Messenger.Broadcast("CreateGangstersExOnMixedMode");
        }
        Assert.Equal(2, sizes.Count);
    }

    [Fact]
    public void KilledGangstersPayTheirRewardAndTheLastOneWinsTheLevel()
    {
        int over = 0, dieSounds = 0;
        Messenger.AddListener("showGameOver", () => over++);
        Messenger.AddListener("PlayGDie", () => dieSounds++);
        GameData.curMode = GameMode.CompetitiveMode;
        ZombieLevelC.curSelectLevel = 2;
        Messenger.Broadcast("startGame");
        // Each gangster takes five headshots. Its tag changes at once, and its death flag is set
        // after one frame. The loop ends early when the level is won.
        for (int wave = 0; wave < 3 && !GameOverC.bWin; wave++)
        {
            Engine.Run(4.1f);
            foreach (GameObject gangster in GameObject.FindGameObjectsWithTag("Gangsters"))
            {
                for (int shot = 0; shot < 5; shot++) gangster.SendMessage("ApplyDamage", true);
                Assert.Equal("GangstersDeath", gangster.tag);
                Engine.Step();
                Assert.True(gangster.GetComponent<GangsterAnimNew>().bDeath);
            }
        }
        Assert.True(GameOverC.bWin);
        Assert.True(Player.bGameOver);
        Assert.Equal(1, over);
        Assert.Equal(3, MixedModeManager.killedCount);
        Assert.Equal(3, MixedModeManager.headshots);
        Assert.Equal(3, dieSounds);
        // Level 2 has 3 gangsters. Each pays (int)(1.5 × (int)(16 / 0.29)) = (int)(1.5 × 55) = 82
        // coins, so the total is 246.
        Assert.Equal(3 * (int)(1.5f * (int)(16f / 0.29f)), MixedModeManager.totalRewardCoins);
    }

    [Fact]
    public void ABodyShotOnlyWoundsAndTheNextWaveClearsTheBodies()
    {
        var blood = new List<float>();
        Messenger<float>.AddListener("showEnemyBlood", blood.Add);
        GameData.curMode = GameMode.CompetitiveMode;
        ZombieLevelC.curSelectLevel = 5;
        Messenger.Broadcast("startGame");
        Engine.Run(4.1f);
        GameObject gangster = GameObject.FindGameObjectsWithTag("Gangsters")[0];
        // A single body shot leaves about 0.898 of the gangster's health and keeps the Gangsters
        // tag.
        gangster.SendMessage("ApplyDamage", false);
        Assert.InRange(blood.Single(), 0.898f, 0.899f);
        Assert.Equal("Gangsters", gangster.tag);
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Gangsters"))
            for (int shot = 0; shot < 5; shot++) g.SendMessage("ApplyDamage", true);
        Assert.Equal(0, MixedModeManager.headshots - MixedModeManager.killedCount);
        // Once the next wave spawns, the dead bodies are destroyed. The destroyed object then
        // compares to false, and the last health value reported is 0.
        Engine.Run(4.1f);
        Assert.False(gangster);
        Assert.Equal(0f, blood.Last());
    }

    [Fact]
    public void TheSliderFollowsTheCrystalAndItsLossComesOnce()
    {
        int over = 0;
        Messenger.AddListener("showGameOver", () => over++);
        ZombieModeManager.fullCrystalBlood = 100f;
        ZombieModeManager.crystalBlood = 40f;
        // One frame updates the slider to 40 / 100 = 0.4.
        Engine.Step();
        Assert.Equal(0.4f, scene.Find("bloodSlider").GetComponent<UISlider>().sliderValue, 5);
        // A negative crystal value ends the game once as a loss and sets the player's life to 0.
        // The slider shows 0, not a negative value.
        ZombieModeManager.crystalBlood = -1f;
        Engine.Run(1);
        Assert.Equal(1, over);
        Assert.True(Player.bGameOver);
        Assert.False(GameOverC.bWin);
        Assert.Equal(0f, Player.lifeValue);
        Assert.Equal(0f, scene.Find("bloodSlider").GetComponent<UISlider>().sliderValue);
    }
}
