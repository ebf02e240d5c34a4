/*
 * Checks the recommend screen, the suggestion popup, the lucky spinner and the no-coins, message
 * and toast dialogs. Each is driven by button events and read back through sprites, labels,
 * GameData and the game state. The dialogs shown here record the state they interrupt and restore
 * it on close or cancel. Purchases are checked by coin totals and unlock flags, and toast texts
 * sent on the lowercase showMsg event are collected in messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Recommend, suggestion popup, lucky spinner and the dialogs.</summary>
public class ScreenTests
{
    readonly SceneBuilder scene = TestGame.Start();
    /// <summary>
    /// Per-test list filled by the showMsg listener that the constructor adds.
    /// </summary>
    readonly List<string> messages = new List<string>();

    public ScreenTests() { Messenger<string>.AddListener("showMsg", messages.Add); }

    static void Recommend(string button) { Messenger<string>.Broadcast("RecommendBtnResponse", button); }

    /// <summary>
    /// Sprite name shown by the named object's UISprite.
    /// </summary>
    string Sprite(string field) { return scene.Find(field).GetComponent<UISprite>().spriteName; }

    [Fact]
    public void RecommendShowsTheKitAndSellsARandomLockedGun()
    {
        // The saved and selected gloves must show as "X2", and opening the screen must set lSize
        // to 25 times AdjustGui.xScale.
        GameData.savePropCount((int)PropsClassify.Gloves, 1, 2, true);
        GameData.curSelectedProps[(int)PropsClassify.Gloves] = 1;
        Messenger.Broadcast("ShowRecommend");
        Assert.Equal(GameState.GAMERECOMMAND, GameData.gameState);
        Assert.Equal("m4a1", Sprite("mainGun"));
        Assert.True(scene.Find("subGunLabel").active);
        Assert.Equal("X2", TestGame.Text(scene, "glovesLabel1"));
        Assert.Equal(25f * AdjustGui.xScale, FingerEvent.lSize);
        Assert.Equal("No armor", TestGame.Text(scene, "armorLabel2"));

        // The offered gun is found by mapping its sprite back to wpSpriteNames; it must be locked
        // and priced from gunsPrice.
        int gun = Array.IndexOf(GameData.wpSpriteNames, Sprite("recommand"));
        Assert.False(GameData.gunBActivate[gun]);
        Assert.Equal("" + GameData.gunsPrice[gun], TestGame.Text(scene, "recommandPrice"));
        GameData.saveCoinCount(5000);
        // With 5000 coins the purchase must deduct the price, unlock the gun and swap the buy
        // button for equip.
        Recommend("BuyWPBtn");
        Assert.True(GameData.gunBActivate[gun]);
        Assert.Equal(5000 - GameData.gunsPrice[gun], GameData.coinCount);
        Assert.True(scene.Find("equip").active);
        Assert.False(scene.Find("buyWP").active);

        // Equip must fill the main slot if StoreC.mainGunIndex lists the gun and the sub slot
        // otherwise, and a different gun must be offered afterwards.
        Recommend("Equip");
        bool main = Array.IndexOf(StoreC.mainGunIndex, gun) >= 0;
        Assert.Equal(gun, main ? GameData.curSelectedMainGun : GameData.curSelectedSubGun);
        Assert.Equal(GameData.wpSpriteNames[gun], Sprite(main ? "mainGun" : "subGun"));
        // Seed 1 offers a sub gun: its slot, hidden while there was none, is shown again.
        Assert.False(main);
        Assert.True(scene.Find("subGun").active);
        Assert.NotEqual(gun, Array.IndexOf(GameData.wpSpriteNames, Sprite("recommand")));
    }

    [Fact]
    public void RecommendButtonsLeadToTheirScreens()
    {
        Messenger.Broadcast("ShowRecommend");
        // Back from the equip screen must return to recommend, the screen that opened it.
        Recommend("BuyArmor");
        Assert.Equal(GameState.GAMEEQUIP, GameData.gameState);
        Assert.Equal("Light Armor", TestGame.Text(scene, "pName1"));
        Assert.False(scene.Find("recommendObj").active);
        Messenger<string>.Broadcast("ResponseStoreBtn", "BuyBtn1");
        Messenger<string>.Broadcast("ResponseStoreBtn", "BackBtn");
        Assert.Equal(GameState.GAMERECOMMAND, GameData.gameState);

        Messenger.Broadcast("ShowRecommend");
        Recommend("PlayBtn");
        Assert.Equal(GameState.GAMEZOMBIELEVEL, GameData.gameState);

        // In mixed mode the decoy row must be hidden, and PlayBtn must start play directly,
        // needing two kills, instead of opening the picker.
        GameData.curMode = GameMode.MixedMode;
        Messenger.Broadcast("ShowRecommend");
        Assert.False(scene.Find("decoyObj").active);
        Recommend("PlayBtn");
        Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
        Assert.Equal(GameMode.MixedMode, GameData.curMode);
        Assert.Equal(2, MixedModeManager.needKillCount);
    }

    [Fact]
    public void TheSuggestionOffersTheFirstLockedGunAfterTheMap()
    {
        Messenger<bool>.Broadcast("ShowMap", true);
        Messenger<string>.Broadcast("ResponseStoreBtn", "WPBtn");
        // After the map, WPBtn must open the suggestion with the first locked gun, Sfgun at 2000.
        // Buying it must spend all 2000 coins and equip it as the main gun.
        Assert.Equal(GameState.GAMETUIJIAN, GameData.gameState);
        Assert.Equal("Sfgun", Sprite("tjGun"));
        Assert.Equal("2000", TestGame.Text(scene, "gunPrice"));
        Assert.False(scene.Find("addDefenseObj").active);

        Messenger<string>.Broadcast("TuiJianBtnResponse", "BuyWPBtn2");
        Assert.True(GameData.gunBActivate[(int)GUNS.Sfgun]);
        Assert.Equal((int)GUNS.Sfgun, GameData.curSelectedMainGun);
        Assert.Equal(0, GameData.coinCount);
        Assert.True(scene.Find("equiped").active);
        Messenger<string>.Broadcast("TuiJianBtnResponse", "CloseBtn");
        Assert.Equal(GameState.GAMESWITCHWEAPONS, GameData.gameState);
        Assert.False(scene.Find("tjObj").active);
    }

    [Fact]
    public void TheSuggestionAdvisesDefenseOrStaysClosed()
    {
        // Coming from GAMEOVER at level 3, opening the shop must show the defense advice instead,
        // and AddDefenseBtn must lead to the profile.
        GameData.mapLv[0] = 3;
        GameData.gameState = GameState.GAMEOVER;
        Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESHOP);
        Assert.True(scene.Find("addDefenseObj").active);
        Assert.Equal("At Lv.3 of Town an enemy hit does 60.625 damage; with 0 defense you take 60.625.", TestGame.Text(scene, "addDefenseText"));
        Messenger<string>.Broadcast("TuiJianBtnResponse", "AddDefenseBtn");
        Assert.Equal(GameState.GAMEPROFILE, GameData.gameState);

        GameData.mapLv[0] = 1;
        // At level 1, with these guns unlocked and coming from GAMEPAUSE, the shop must open
        // directly.
        foreach (int gun in new[] { 18, 2, 3, 0, 1, 12 }) GameData.gunBActivate[gun] = true;
        GameData.gameState = GameState.GAMEPAUSE;
        Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESHOP);
        Assert.Equal(GameState.GAMESHOP, GameData.gameState);
    }

    [Fact]
    public void ElevenSpinsForTwoThousandEachStoppingOnItsSlotWithItsPrize()
    {
        string[] sprites = { "coins", "SoulStone", "IronOre", "AluminumOre", "Manganeseore", "GoldOre", "TitaniumOre", "BloodDiamond", "Gloves3", "Grenade3", "Medical1", "Armor2", "Decoy1" };
        // Box i is placed at x = i, so the lucky box's x gives the index of the slot it stopped
        // on.
        for (int i = 0; i < 13; i++) scene.Find("boxs" + (i + 1)).transform.position = new Vector3(i, 0, 0);
        GameObject dialog = scene.Find("luckyDlgObj");
        Messenger<string>.Broadcast("ResponseStoreBtn", "LuckySpinnerBtn");
        Assert.Equal(GameState.GAMELUCKYSPINNER, GameData.gameState);

        // The third spin button must cost 2000, which is all the coins, and buy eleven spins.
        Messenger<string>.Broadcast("LuckySpinnerBtnResponse", "BXBtn3");
        Assert.Equal(0, GameData.coinCount);
        int coins = 0, stones = 0, spins = 0;
        for (int frame = 0; frame < 30 * 200 && spins < 11; frame++)
        {
            Engine.Step();
            // While the result dialog is hidden, BackBtn must not leave the spinner.
            if (!dialog.active)
            {
                Messenger<string>.Broadcast("LuckySpinnerBtnResponse", "BackBtn");
                Assert.Equal(GameState.GAMELUCKYSPINNER, GameData.gameState);
                continue;
            }
            int slot = (int)scene.Find("luckyBox").transform.position.x;
            Assert.Equal(sprites[slot], Sprite("luckyObj"));
            // Slot 0 pays 200 coins and slot 1 pays one soul stone; the running totals are
            // compared with coinCount and mineralCount[6] at the end.
            coins += slot == 0 ? 200 : 0;
            stones += slot == 1 ? 1 : 0;
            spins++;
            Messenger<string>.Broadcast("LuckySpinnerBtnResponse", "OKBtn");
        }
        // After the eleventh OK, 10 more seconds must leave the dialog closed.
        Engine.Run(10);
        Assert.False(dialog.active);
        Assert.Equal(11, spins);
        Assert.Equal(coins, GameData.coinCount);
        Assert.Equal(stones, GameData.mineralCount[6]);
        Assert.Equal("" + coins, TestGame.Text(scene, "LuckySpinnerC.coins"));
        Messenger<string>.Broadcast("LuckySpinnerBtnResponse", "BackBtn");
        Assert.Equal(GameState.GAMESWITCHWEAPONS, GameData.gameState);
    }

    [Fact]
    public void SpinsCostTheirPriceOrShowTheNotice()
    {
        Messenger.Broadcast("ShowLuckySpinner");
        GameData.saveCoinCount(700);
        Messenger<string>.Broadcast("LuckySpinnerBtnResponse", "BXBtn2");
        // At 700 coins the second button must be refused with the noCoins1 toast, while two spins
        // on the first button must take 250 coins, 125 each.
        Assert.Equal(new[] { GameData.noCoins1 }, messages);
        Messenger<string>.Broadcast("LuckySpinnerBtnResponse", "BXBtn1");
        Messenger<string>.Broadcast("LuckySpinnerBtnResponse", "BXBtn1");
        Assert.Equal(450, GameData.coinCount);
    }

    [Fact]
    public void NoCoinsOkOpensTheShopAndClosesTheScreenBehind()
    {
        Messenger<bool>.Broadcast("ShowMap", true);
        // Buying for 99999 with 2000 coins must open the no-coins dialog. OK there must open the
        // shop and hide the screen behind it.
        GameData.Buy(1, 99999);
        Assert.Equal(GameState.GAMENOCOINS, GameData.gameState);
        Messenger<string>.Broadcast("NoCoinsBtnResponse", "OkBtn");
        Assert.Equal(GameState.GAMESHOP, GameData.gameState);
        Assert.False(scene.Find("MapC.mapObj").active);
        Assert.False(scene.Find("noCoinsObj").active);
        GameData.saveCoinCount(0);
        Messenger.Broadcast("ShowRecommend");
        Recommend("BuyWPBtn");
        Messenger<string>.Broadcast("NoCoinsBtnResponse", "OkBtn");
        Assert.False(scene.Find("RecommendC.recommendObj").active);

        // From GAMEPLAY, OK must broadcast ShowPlay with false exactly once.
        GameData.gameState = GameState.GAMEPLAY;
        var leftPlay = new List<bool>();
        Messenger<bool>.AddListener("ShowPlay", leftPlay.Add);
        GameData.Buy(1, 99999);
        Messenger<string>.Broadcast("NoCoinsBtnResponse", "OkBtn");
        Assert.Equal(new[] { false }, leftPlay);
    }

    [Fact]
    public void NoCoinsCancelRestoresTheState()
    {
        GameData.saveCoinCount(0);
        Messenger.Broadcast("ShowRecommend");
        Recommend("BuyWPBtn");
        // Cancel must return to GAMERECOMMAND and leave the recommend screen showing.
        Messenger<string>.Broadcast("NoCoinsBtnResponse", "CancelBtn");
        Assert.Equal(GameState.GAMERECOMMAND, GameData.gameState);
        Assert.False(scene.Find("noCoinsObj").active);
        Assert.True(scene.Find("recommendObj").active);
    }

    [Fact]
    public void TheMessageDialogShowsItsTextAndRestoresTheState()
    {
        Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESHOP);
        Messenger<string>.Broadcast("ShowMsg", "Hi");
        // The second message must replace the text. Closing must still restore GAMESHOP, the state
        // before the first message, not GAMEMSG.
        Messenger<string>.Broadcast("ShowMsg", "Hello");
        Assert.Equal(GameState.GAMEMSG, GameData.gameState);
        Assert.Equal("Hello", TestGame.Text(scene, "msg"));
        Assert.True(scene.Find("msgObj").active);
        Messenger<string>.Broadcast("MsgBtnResponse", "CloseBtn");
        Assert.Equal(GameState.GAMESHOP, GameData.gameState);
        Assert.False(scene.Find("msgObj").active);
    }

    [Fact]
    public void TheToastShowsItsTextThenClearsAfterSixSeconds()
    {
        Messenger<string>.Broadcast("showMsg", "Saved");
        Engine.Step();
        Assert.Equal("Saved", TestGame.Text(scene, "guiText"));
        // The toast must still be shown at 5.8 s and be cleared and hidden by 6.1 s.
        Engine.Run(5.8f);
        Assert.True(scene.Find("guiText").active);
        Engine.Run(0.3f);
        Assert.Equal(string.Empty, TestGame.Text(scene, "guiText"));
        Assert.False(scene.Find("guiText").active);
    }
}
