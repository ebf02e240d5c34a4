/*
 * Checks the saved game data. Values written through the save calls survive TestGame.Restart,
 * while a change made without saving is lost. Coin and soul-stone purchases either pay and return
 * the count, or refuse and send a notice through Messenger.
 */
using Xunit;

public class GameDataTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a fresh game and no
    /// saves carry over between tests.
    /// </summary>
    public GameDataTests() { TestGame.Fresh(); }

    [Fact]
    public void ProgressComesBackAfterARestart()
    {
        GameData.saveCoinCount(1234);
        GameData.saveGunBActivate((int)GUNS.An94, true);
        GameData.saveCurSelectedSubGun((int)GUNS.Anaconda);
        GameData.savePropCount((int)PropsClassify.Grenade, 2, 7, true);
        GameData.curSelectedProps[(int)PropsClassify.Armor] = 1;
        GameData.saveSelectedProp();
        GameData.saveMapBActivate(3, true);
        GameData.saveMineralCount(6, 9);
        GameData.saveSensitivityValue(0.8f);
        GameData.saveCurMode(GameMode.MixedMode);
        GameData.saveMixedIntelligent(42);
        GameData.saveBRadar(true);

        TestGame.Restart();

        Assert.Equal(1234, GameData.coinCount);
        Assert.True(GameData.gunBActivate[(int)GUNS.An94]);
        Assert.Equal((int)GUNS.Anaconda, GameData.curSelectedSubGun);
        Assert.Equal(7, GameData.GrenadeCP[0, 2]);
        Assert.Equal(1, GameData.curSelectedProps[(int)PropsClassify.Armor]);
        Assert.True(GameData.mapBActivate[3]);
        Assert.Equal(9, GameData.mineralCount[6]);
        Assert.Equal(0.8f, GameData.sensitivityValue);
        Assert.Equal(GameMode.MixedMode, GameData.curMode);
        Assert.Equal(42, GameData.mixedIntelligent);
        Assert.True(GameData.bRadar);
    }

    [Fact]
    public void AnUnsavedChangeIsGoneAfterARestart()
    {
        // Passing false as the last argument changes the count in memory only, and the restart
        // shows it was never written.
        GameData.savePropCount((int)PropsClassify.Decoy, 0, 3, false);
        Assert.Equal(3, GameData.DecoyCP[0, 0]);
        TestGame.Restart();
        Assert.Equal(0, GameData.DecoyCP[0, 0]);
    }

    [Fact]
    public void BuyPaysAndReturnsTheCountOrOpensTheNoCoinsDialog()
    {
        int noCoins = 0;
        Messenger.AddListener("ShowNoCoins", () => noCoins++);
        GameData.saveCoinCount(100);

        // Five items at 20 coins each cost exactly the 100 coins held, which leaves 0.
        Assert.Equal(5, GameData.Buy(5, 20));
        Assert.Equal(0, GameData.coinCount);
        Assert.Equal(0, noCoins);

        // With no coins left, one item at 1 coin is refused: the call returns 0, the coins stay at
        // 0 and ShowNoCoins fires once.
        Assert.Equal(0, GameData.Buy(1, 1));
        Assert.Equal(0, GameData.coinCount);
        Assert.Equal(1, noCoins);
    }

    [Fact]
    public void BuyBySoulStonesPaysStonesOrShowsAMessage()
    {
        string shown = null;
        Messenger<string>.AddListener("showMsg", m => shown = m);
        GameData.saveMineralCount(6, 30);

        Assert.Equal(1, GameData.BuyByST(1, 30));
        Assert.Equal(0, GameData.mineralCount[6]);
        Assert.Null(shown);

        Assert.Equal(0, GameData.BuyByST(1, 1));
        Assert.Equal(0, GameData.mineralCount[6]);
        Assert.NotNull(shown);
        // The coins, untouched in this test, stay at 2000, so paying in stones leaves them alone.
        Assert.Equal(2000, GameData.coinCount);
    }
}
