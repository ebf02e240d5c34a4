/*
 * Feeds a script of text commands, one per line, through Program.Run and checks the printed log.
 * The log must contain state summaries with coin counts and indented changes to labels and
 * sprites, and no line may be flagged as an exception or as unknown input.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void TheHostPlaysLinesAndPrintsWhatChanged()
    {
        TestGame.Fresh();
        Program.Run(new StringReader("ShowStore GAMESWITCHWEAPONS\nResponseStoreBtn UnlockBtn\nset sensitivity 0.25\nShowMsg Not now\nwait 1\n"));
        string output = string.Join("\n", Engine.Lines);
        Assert.Contains("state GAMESWITCHWEAPONS, coins 2000", output);
        Assert.Contains("StoreC.mainwp: sprite m4a1_yin", output);
        Assert.Contains("StoreC.coins: \"800\"", output);
        Assert.Contains("state GAMESWITCHWEAPONS, coins 800, soul stones 0", output);
        Assert.Equal(0.25f, SceneBuilderSlider("sensitivity"));
        Assert.Contains("  MsgC.msg: \"Not now\"", Engine.Lines);
        Assert.Contains(Engine.Lines, l => l.StartsWith("  BBFull: turn "));
        Assert.DoesNotContain(Engine.Lines, l => l.StartsWith("[exception]") || l.StartsWith("unknown input"));
    }

    /// <summary>
    /// Reads the slider of the first scene object with this name; First throws if there is no such
    /// object.
    /// </summary>
    static float SceneBuilderSlider(string name)
    {
        return Engine.SceneObjects.First(g => g.name == name).GetComponent<UISlider>().sliderValue;
    }
}
