/*
 * Tests for the store screen. Each test works by broadcasting the same button names the UI sends
 * on the "ResponseStoreBtn" channel, then checking GameData, the scene's sprites and labels, and
 * the "showMsg" notices. Every test begins from a fresh game with a balance of 2000 coins, so each
 * cost can be read as the drop from that figure: a gun costs 1200, a clip costs 10, a grenade pack
 * costs 100, the radar costs 500, and defense costs one coin per point.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The store's panels: weapons, equipment, shop, profile and its navigation.</summary>
public class StoreTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh game and scene from
    /// TestGame.Start.
    /// </summary>
    readonly SceneBuilder scene = TestGame.Start();
    /// <summary>
    /// Holds every "showMsg" notice in the order it is raised, so a test can check both the text
    /// and the count of notices.
    /// </summary>
    readonly List<string> messages = new List<string>();

    public StoreTests() { Messenger<string>.AddListener("showMsg", messages.Add); }

    /// <summary>
    /// Sends the name on the channel the store's buttons use, so a test presses a button without
    /// any UI input.
    /// </summary>
    static void Press(string button) { Messenger<string>.Broadcast("ResponseStoreBtn", button); }

    /// <summary>
    /// Reads the sprite name that a scene object's UISprite shows, which is how the tests tell
    /// which weapon or prop is on display.
    /// </summary>
    string Sprite(string field) { return scene.Find(field).GetComponent<UISprite>().spriteName; }

    [Fact]
    public void WeaponPagingWrapsAroundItsCategory()
    {
        // The weapons panel opens on m4a1_yin. Pressing preBtn from there wraps to ak47_gold, and
        // pressing nextBtn twice passes back through m4a1_yin to M249_gold.
        Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESWITCHWEAPONS);
        Assert.Equal("m4a1_yin", Sprite("mainwp"));
        Press("preBtn");
        Assert.Equal("ak47_gold", Sprite("mainwp"));
        Assert.Equal("Anaconda", Sprite("wps1"));
        Press("nextBtn");
        Assert.Equal("m4a1_yin", Sprite("mainwp"));
        Press("nextBtn");
        Assert.Equal("M249_gold", Sprite("mainwp"));

        // The fourth category shows Spas12ex2_2 first and hides wps3, so this category has fewer
        // thumbnails than the one before it.
        Press("Item4Btn");
        Assert.Equal("Spas12ex2_2", Sprite("mainwp"));
        Assert.False(scene.Find("wps3").active);
        Press("gunbg3");
        Assert.Equal("Qbarrel", Sprite("mainwp"));
        // The test expects Qbarrel to stay on display after gunbg1 is pressed twice.
        Press("gunbg1");
        Press("gunbg1");
        Assert.Equal("Qbarrel", Sprite("mainwp"));
    }

    [Fact]
    public void UnlockingPaysAndEquipsTheGunInItsSlot()
    {
        Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESWITCHWEAPONS);
        // Unlocking m4a1_yin takes the balance from 2000 to 800. The gun also becomes both the
        // main gun and the current gun.
        Press("UnlockBtn");
        Assert.Equal(800, GameData.coinCount);
        Assert.True(GameData.gunBActivate[(int)GUNS.m4a1_yin]);
        Assert.Equal((int)GUNS.m4a1_yin, GameData.curSelectedMainGun);
        Assert.Equal((int)GUNS.m4a1_yin, GameData.curSelectedGun);
        Assert.True(scene.Find("equipedObj").active);
        Assert.Equal("800", TestGame.Text(scene, "StoreC.coins"));

        // With 30 ore of type 6, unlocking blt leaves 6, so the unlock costs 24 ore. It sets the
        // sub gun but leaves the current gun as the main gun.
        GameData.saveMineralCount(6, 30);
        Press("Item2Btn");
        Assert.Equal("blt", Sprite("mainwp"));
        Press("UnlockBtn2");
        Assert.Equal(6, GameData.mineralCount[6]);
        Assert.Equal((int)GUNS.blt, GameData.curSelectedSubGun);
        Assert.Equal((int)GUNS.m4a1_yin, GameData.curSelectedGun);

        // Pressing the unlock button again on the gun that is already unlocked charges nothing.
        Press("UnlockBtn2");
        Assert.Equal(6, GameData.mineralCount[6]);
        // With only 800 coins left, trying to unlock the fifth item moves the game to GAMENOCOINS,
        // and M249 stays locked.
        Press("Item5Btn");
        Press("UnlockBtn");
        Assert.Equal(GameState.GAMENOCOINS, GameData.gameState);
        Assert.False(GameData.gunBActivate[(int)GUNS.M249]);
    }

    [Fact]
    public void BulletsAreBoughtInFivesAndAnUnlockedGunIsEquipped()
    {
        GameData.saveGunBActivate((int)GUNS.m4a1_yin, true);
        Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESWITCHWEAPONS);
        Assert.True(scene.Find("equipBtnObj").active);
        // Buying one clip takes the clip count to 95 and costs 10 coins (2000 to 1990).
        Press("BulletBtn");
        Assert.Equal(95, GameData.gunsBulletsClip[(int)GUNS.m4a1_yin]);
        Assert.Equal("95", TestGame.Text(scene, "cip"));
        Assert.Equal(1990, GameData.coinCount);
        Press("EquipBtn");
        Assert.Equal((int)GUNS.m4a1_yin, GameData.curSelectedMainGun);
        Assert.True(scene.Find("equipedObj").active);

        var composed = new List<int>();
        Messenger<int>.AddListener("ShowCompose", composed.Add);
        // The first upgrade press, at the gun's starting level, broadcasts nothing. Once the level
        // is 5, a press broadcasts "ShowCompose" with the gun's index exactly once.
        Press("LvUpGradeBtn");
        GameData.LV[(int)GUNS.m4a1_yin] = 5;
        Press("LvUpGradeBtn");
        Assert.Equal(new[] { (int)GUNS.m4a1_yin }, composed);
    }

    [Fact]
    public void PropsAreBoughtAndAVariantEquippedOrANoticeShown()
    {
        Press("EuipedBtn");
        Assert.Equal(GameState.GAMEEQUIP, GameData.gameState);
        Assert.Equal("100", TestGame.Text(scene, "pPrice1"));
        // The grenade pack sells 5 grenades for 100 coins, and its label shows the new count.
        Press("BuyBtn1");
        Assert.Equal(5, GameData.GrenadeCP[0, 0]);
        Assert.Equal(1900, GameData.coinCount);
        Assert.Equal("Count:5", TestGame.Text(scene, "pCount1"));

        Press("Item2Btn");
        Press("BuyBtn2");
        Assert.Equal(1, GameData.ArmorCP[0, 1]);
        // There is no heavy armor, so this press raises a single notice. The selection falls back
        // to armor variant 1, the one just bought, and shows the Armor2 sprite.
        Press("EquipBtn3");
        Assert.Equal(new[] { "You have no Heavy Armor" }, messages);
        Assert.Equal(1, GameData.curSelectedProps[(int)PropsClassify.Armor]);
        Assert.Equal("Armor2", Sprite("equipedSprite2"));

        Press("Item3Btn");
        Press("BuyBtn1");
        Assert.Equal(5, GameData.MedicalCP[0, 0]);
        // The medical tab hides its second item. The equipped summary shows empty labels for
        // gloves and the sub gun, while the main gun slot shows m4a1.
        Assert.False(scene.Find("item2Obj").active);
        Assert.Equal("No gloves", TestGame.Text(scene, "emptyLabel1"));
        Assert.Equal("m4a1", Sprite("equipedSprite6"));
        Assert.Equal("No sub gun", TestGame.Text(scene, "emptyLabel7"));
    }

    [Fact]
    public void TheRadarIsBoughtOnce()
    {
        Press("EuipedBtn");
        Press("Item8Btn");
        Assert.True(scene.Find("buyBtn1").active);
        // The radar costs 500 (2000 to 1500). Once it is owned, its buy button is hidden, so it
        // cannot be bought a second time.
        Press("BuyBtn1");
        Assert.True(GameData.bRadar);
        Assert.Equal(1500, GameData.coinCount);
        Assert.False(scene.Find("buyBtn1").active);
        Assert.Equal("Count:1", TestGame.Text(scene, "pCount1"));
        Assert.True(scene.Find("equipedSprite8").active);
    }

    [Fact]
    public void SuitesAddTheirPropsAndCoinPacksCreditNothing()
    {
        GameData.saveCoinCount(3000);
        GameData.savePropCount((int)PropsClassify.Grenade, 2, 4, true);
        Press("ShopBtn");
        Assert.Equal("800 Coins", TestGame.Text(scene, "suitePrice2"));
        Assert.True(scene.Find("bank").active);
        // Choosing item1 swaps the bank view for the suite view.
        Press("item1");
        Assert.True(scene.Find("suite").active);
        Assert.False(scene.Find("bank").active);

        // Suite 2 costs 800 of the 3000 coins. It adds to each prop's existing count, for example
        // 4 grenades of variant 2 already held stay at 4 here, while variant 1 gains 5.
        Press("suite2BuyBtn");
        Assert.Equal(2200, GameData.coinCount);
        Assert.Equal("2200", TestGame.Text(scene, "StoreC.coins"));
        Assert.Equal(5, GameData.GrenadeCP[0, 1]);
        Assert.Equal(4, GameData.GrenadeCP[0, 2]);
        Assert.Equal(2, GameData.ArmorCP[0, 1]);
        Assert.Equal(2, GameData.GlovesCP[0, 1]);
        Assert.Equal(2, GameData.DecoyCP[0, 0]);
        Assert.Equal(5, GameData.MedicalCP[0, 0]);
        // Suite 6 costs 1200, bringing the balance from 2200 to 1000.
        Press("suite6BuyBtn");
        Assert.Equal(10, GameData.GrenadeCP[0, 0]);
        Assert.Equal(5, GameData.ArmorCP[0, 0]);

        // The mark keeps only the log lines that the payment buttons print. Running one second
        // lets any delayed work finish, and the balance staying at 1000 shows that unpaid coin
        // packs add nothing.
        int mark = Engine.Lines.Count;
        Press("CBuyBtn1");
        Press("CBuyBtn6");
        Press("FreeCoins");
        Engine.Run(1);
        Assert.Equal(1000, GameData.coinCount);
        Assert.Contains("[android] openPay c3w: not paid", TestGame.LinesSince(mark));
        Assert.Contains("[android] openPay c690w: not paid", TestGame.LinesSince(mark));
        Assert.Contains("[tapjoy] offer wall", TestGame.LinesSince(mark));
    }

    [Fact]
    public void ProfileShowsStatsAndSellsDefenseAtOneCoinAPoint()
    {
        GameData.mineralCount[2] = 4;
        Press("ProfileBtn");
        Assert.Equal(GameState.GAMEPROFILE, GameData.gameState);
        // The defense input starts at 100. The ores label reads index 2 of the mineral counts,
        // shown as the third ore.
        Assert.Equal("100", scene.Find("defenseInput").GetComponent<UIInput>().label.text);
        Assert.Equal("4", TestGame.Text(scene, "oresCount3"));
        Assert.Equal("Win:0 Lost:0 Kill:0 Headshot:0", TestGame.Text(scene, "competitiveMode"));

        // Buying 300 points costs 300 coins (2000 to 1700) and sets defensePower to 300, with one
        // confirmation notice.
        scene.Find("defenseInput").GetComponent<UIInput>().label.text = "300";
        Press("AddDefenseBtn");
        Assert.Equal(1700, GameData.coinCount);
        Assert.Equal(300, GameData.defensePower);
        Assert.Equal("300", TestGame.Text(scene, "defense"));
        Assert.Equal(new[] { "Bought 300 defense for 300 coins." }, messages);
    }

    [Fact]
    public void DefenseRefusesNonNumbersZeroAndMoreThanTheBalance()
    {
        Press("ProfileBtn");
        // Each bad input raises its own notice: non-numeric text, zero, 5000 against a 2000
        // balance, and a null label text, which counts as non-numeric. None of them changes the
        // coins or the defense.
        foreach (string text in new[] { "abc", "0", "5000", null })
        {
            Assert.True(Program.Set(scene, "defenseInput", text));
            Press("AddDefenseBtn");
        }
        Assert.Equal(new[] { GameData.enterNumbers, GameData.greaterZero, "You need 5000 coins.", GameData.enterNumbers }, messages);
        Assert.Equal(2000, GameData.coinCount);
        Assert.Equal(0, GameData.defensePower);
    }

    [Fact]
    public void EachNavigationButtonOpensItsScreen()
    {
        var expected = new Dictionary<string, GameState>
        {
            { "AddCoinsBtn", GameState.GAMESHOP }, { "SettingBtn", GameState.GAMESETTING }, { "ModeBtn", GameState.GAMEMODE },
            { "LuckySpinnerBtn", GameState.GAMELUCKYSPINNER }, { "AddSTBtn", GameState.GAMELUCKYSPINNER }, { "MapBtn", GameState.GAMEMAP },
            { "WPBtn", GameState.GAMESWITCHWEAPONS }, { "PlayBtn", GameState.GAMEZOMBIELEVEL },
        };
        // Each button is pressed from a freshly opened shop, so every expected state depends on
        // that one button alone.
        foreach (var p in expected)
        {
            Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESHOP);
            Press(p.Key);
            Assert.Equal(p.Value, GameData.gameState);
        }
        Assert.False(scene.Find("storesObj").active);

        var first = 0;
        // BackBtn leaves the store, closes its panel, and broadcasts "ShowFirst" exactly once.
        Messenger.AddListener("ShowFirst", () => first++);
        Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESHOP);
        Press("BackBtn");
        Assert.Equal(1, first);
        Assert.False(scene.Find("storesObj").active);
    }

    [Fact]
    public void BackInTheEquipFlowReturnsToTheRecommendScreen()
    {
        Messenger.Broadcast("ShowRecommend");
        // Changing the sub gun from the recommend screen opens the weapons panel on the sub gun
        // category, which starts at blt and shows only that category's left-hand button.
        Messenger<string>.Broadcast("RecommendBtnResponse", "ChangeSubGun");
        Assert.Equal(GameState.GAMESWITCHWEAPONS, GameData.gameState);
        Assert.Equal("blt", Sprite("mainwp"));
        Assert.True(scene.Find("leftItemsBtn8").active);
        Assert.False(scene.Find("leftItemsBtn1").active);
        // Back returns to the recommend screen rather than the main menu, and clears
        // StoreC.bEquipedGun.
        Press("BackBtn");
        Assert.Equal(GameState.GAMERECOMMAND, GameData.gameState);
        Assert.True(scene.Find("recommendObj").active);
        Assert.False(StoreC.bEquipedGun);
    }
}
