/*
 * Checks gun animations, weapon and game sounds, a billboard and HideGui in a scene from
 * TestGame.Start, and judges each result by the log in Engine.Lines. Each test sets mark just
 * before the action it checks and sends messages or broadcasts. It then advances time with
 * Engine.Run or Engine.Step and compares the lines logged since mark with the expected "[anim]"
 * and "[sound]" entries. Static GameData values, such as the selected gun, the sound flag and the
 * game state, are set directly beforehand.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Gun animations, weapon and game sounds, the billboard and HideGui.</summary>
public class GunAndSoundTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own scene.
    /// </summary>
    readonly SceneBuilder scene = TestGame.Start();
    int mark;

    /// <summary>
    /// Returns the lines logged since mark and moves mark to the end of the log, so each call sees
    /// only what came after the previous call.
    /// </summary>
    string[] Heard()
    {
        string[] lines = TestGame.LinesSince(mark);
        mark = Engine.Lines.Count;
        return lines;
    }

    GameObject Gun { get { return scene.Find("m4a1"); } }

    /// <summary>
    /// Draw must set the interval to 1 × 0.22 × 2.25 = 0.495 and keep bShoot false until its clip
    /// ends, and that end must fall between 0.9 and 1.1 s.
    /// </summary>
    [Fact]
    public void DrawSetsTheFireIntervalAndFreesTheGunWhenTheClipEnds()
    {
        Player player = scene.player.GetComponent<Player>();
        player.bShoot = false;
        mark = Engine.Lines.Count;
        Gun.SendMessage("draw");
        Assert.Equal(1f * 0.22f * 2.25f, Player.ShootingInterval, 5);
        Assert.Equal(new[] { "[anim] m4a1: draw" }, Heard());
        Engine.Run(0.9f);
        Assert.False(player.bShoot);
        Engine.Run(0.2f);
        Assert.True(player.bShoot);

        // Two shootFast messages in a row must log only one line, and the clip must still be
        // playing after 2 s.
        Gun.SendMessage("shootFast");
        Gun.SendMessage("shootFast");
        Engine.Run(2f);
        Assert.Equal(new[] { "[anim] m4a1: shootfast" }, Heard());
        Assert.True(Gun.GetComponent<Animation>().IsPlaying("shootfast"));
    }

    /// <summary>
    /// The Run windows bound each stage: pullpin by 0.55 s, throw by 0.65 s and deploy by 1.15 s,
    /// with bShoot turning true again only between 1.15 and 2.25 s.
    /// </summary>
    [Fact]
    public void TheBombIsPulledThrownAndDeployed()
    {
        GameData.curSelectedGun = (int)GUNS.BOMB;
        Player player = scene.player.GetComponent<Player>();
        player.bShoot = false;
        mark = Engine.Lines.Count;
        Gun.SendMessage("shoot1");
        Engine.Run(0.55f);
        Assert.Equal(new[] { "[anim] m4a1: pullpin" }, Heard());
        Engine.Run(0.1f);
        Assert.Equal(new[] { "[anim] m4a1: throw" }, Heard());
        Engine.Run(0.5f);
        Assert.Equal(new[] { "[anim] m4a1: deploy" }, Heard());
        Assert.False(player.bShoot);
        Engine.Run(1.1f);
        Assert.True(player.bShoot);
    }

    [Fact]
    public void TheShotgunReloadsShellByShell()
    {
        // The shotgun must hang directly under the player. Its reload must log start_reload, four
        // insert and clipin pairs, then draw and boltpull, all within 3 s, and leave the interval
        // at 1 × 0.22.
        GameObject spas = scene.Find("Spas12ex2");
        Assert.Equal(scene.player.transform, spas.transform.parent);
        GameData.curSelectedGun = (int)GUNS.Spas12ex2_2;
        mark = Engine.Lines.Count;
        spas.SendMessage("reload");
        Engine.Run(3f);
        string[] heard = Heard();
        // Cutting each line after its first ": " leaves only the clip names to compare.
        Assert.Equal(new[] { "start_reload", "insert", "clipin", "insert", "clipin", "insert", "clipin", "insert", "clipin", "draw", "boltpull" },
            heard.Select(l => l.Substring(l.IndexOf(": ") + 2)).ToArray());
        Assert.Equal(1f * 0.22f, Player.ShootingInterval, 5);
    }

    [Fact]
    public void AReloadPlaysItsClipsAtTheirDelaysAndStopsWhenMuted()
    {
        GameObject aug = scene.Find("Aug");
        mark = Engine.Lines.Count;
        aug.SendMessage("ClipSound");
        float start = Time.time;
        var clips = new System.Collections.Generic.List<string>();
        var times = new System.Collections.Generic.List<float>();
        // Stepping one step at a time stamps each clip with the time of the step that logged it.
        // Each clip must land within [due − 0.001, due + 0.15], so clipin, for example, must land
        // between 2.699 and 2.85 s.
        for (int frame = 0; frame < 30 * 4; frame++)
        {
            Engine.Step();
            foreach (string line in Heard())
            {
                clips.Add(line.Substring(line.IndexOf(": ") + 2));
                times.Add(Time.time - start);
            }
        }
        Assert.Equal(new[] { "forearm", "clipout", "clipin", "boltslap" }, clips);
        float[] due = { 0.3f, 1.3f, 2.7f, 3.7f };
        for (int i = 0; i < due.Length; i++) Assert.InRange(times[i], due[i] - 0.001f, due[i] + 0.15f);

        // The M4 logs clipout at once, without any step. The final empty check also spans the 2 s
        // run, so once sound is off no further clip and no shot sound may be logged.
        GameObject m4 = Gun;
        m4.SendMessage("ClipSound");
        Assert.Equal(new[] { "[sound] m4a1: clipout" }, Heard());
        GameData.isSound = false;
        Engine.Run(2f);
        m4.SendMessage("ShootSound");
        Assert.Empty(Heard());
    }

    [Fact]
    public void GameSoundsPlayTheirClipsAndMenuMusicOnlyOutsidePlay()
    {
        mark = Engine.Lines.Count;
        // Nine broadcasts must give seven lines, because each repeated dryFire and PlayHit adds
        // nothing. StartsWith leaves the ends of the hit, nice and die clip names open.
        foreach (string ev in new[] { "buttonClick", "MoneyTakeSound", "SwitchShotSound", "dryFire", "dryFire", "PlayHit", "PlayHit", "PlayNiceSound", "PlayGDie" })
            Messenger.Broadcast(ev);
        string[] heard = Heard().Select(l => l.Substring(l.IndexOf(": ") + 2)).ToArray();
        Assert.Equal(new[] { "button", "moneyTake", "switchShot", "dryFireClip" }, heard.Take(4));
        Assert.StartsWith("hit", heard[4]);
        Assert.StartsWith("nices", heard[5]);
        Assert.StartsWith("dieClips", heard[6]);
        Assert.Equal(7, heard.Length);
        Messenger.Broadcast("DrinkMedkitSound");
        Assert.Contains("[sound] Game: drinkMedkit", Heard());

        // Footsteps 1.1 s apart must pick clips whose last character runs 1, 2, 3, 4 and then back
        // down to 1.
        for (int i = 0; i < 7; i++)
        {
            scene.game.SendMessage("footStep");
            Engine.Run(1.1f);
        }
        Assert.Equal(new[] { "1", "2", "3", "4", "3", "2", "1" }, Heard().Where(l => l.Contains("footStepClips")).Select(l => l.Substring(l.Length - 1)));

        // One step in GAMEPLAY followed by one in GAMESHOP must start the menu music once. With
        // sound off, the same switch and the same events must log nothing.
        GameData.gameState = GameState.GAMEPLAY;
        Engine.Step();
        GameData.gameState = GameState.GAMESHOP;
        Engine.Step();
        Assert.Equal(new[] { "[sound] Game: menuSound" }, Heard());
        GameData.isSound = false;
        Engine.Step();
        foreach (string ev in new[] { "buttonClick", "dryFire", "PlayHit" }) Messenger.Broadcast(ev);
        GameData.gameState = GameState.GAMEPLAY;
        Engine.Step();
        GameData.gameState = GameState.GAMESHOP;
        Engine.Run(1f);
        Assert.Empty(Heard());
    }

    [Fact]
    public void AZombieGroansOnlyWhenQuietAndDiesOverIt()
    {
        var zombie = (GameObject)Object.Instantiate(scene.prefabs["zombie1"]);
        mark = Engine.Lines.Count;
        // The second groan in a row is not logged, but the attack and death sounds that follow it
        // are.
        zombie.SendMessage("ZombieSound");
        zombie.SendMessage("ZombieSound");
        zombie.SendMessage("ZombieAttackSound");
        zombie.SendMessage("ZombieDieSound");
        string[] heard = Heard().Select(l => l.Substring(l.IndexOf(": ") + 2)).ToArray();
        Assert.Equal(3, heard.Length);
        Assert.StartsWith("zombieSound", heard[0]);
        Assert.StartsWith("zombieAttack", heard[1]);
        Assert.StartsWith("zombieDie", heard[2]);
    }

    [Fact]
    public void TheBillboardFacesTheCameraAndSpinsAndHideGuiHidesItsObject()
    {
        GameObject board = scene.Find("BBFull");
        Engine.Run(1f);
        Vector3 toCamera = scene.Find("MainCamera").transform.position - board.transform.position;
        Vector3 facing = board.transform.rotation * Vector3.forward;
        // The forward axis dotted with the vector to the camera, divided by that vector's length,
        // is the cosine of the angle between them. A value of 1 to three places means the board
        // faces the camera.
        Assert.Equal(1f, Vector3.Dot(facing, toCamera) / Vector3.Distance(toCamera, Vector3.zero), 3);
        float rot = board.GetComponent<BBFull>()._Rot;
        // After 1 s the spin angle must be between 29 and 32, and one more second must move the up
        // axis by more than 0.3.
        Assert.InRange(rot, 29f, 32f);
        Vector3 up = board.transform.rotation * Vector3.up;
        Engine.Run(1f);
        Assert.True(Vector3.Distance(up, board.transform.rotation * Vector3.up) > 0.3f);

        GameObject hide = scene.Find("HideGui");
        // HideGui starts inactive and, once activated together with its children, must turn itself
        // off within one step.
        Assert.False(hide.active);
        hide.SetActiveRecursively(true);
        Engine.Step();
        Assert.False(hide.active);
    }
}
