/*
 * Drives a pre-game recommendation panel that shows the equipped main and secondary guns, the
 * selected props with their counts, and one randomly picked locked gun offered for coins or soul
 * stones. All entry points are Messenger events registered in Start. "ShowRecommend" fills the
 * panel, "RecommendBtnResponse" routes button names to store screens, purchases, equipping or
 * starting play, and "updateRecommend" refreshes the currency labels. Start must run before
 * ShowRecommend because icon rescaling uses ratios computed there. recommandGunIndex is shared
 * state: recommandNextGun sets it, and the buy and equip branches read it.
 */
using System.Collections;
using UnityEngine;

public class RecommendC : MonoBehaviour
{
    public GameObject recommendObj;

    public UISprite mainGun;
    public UISprite subGun;
    public UISprite armor;
    public UISprite gloves;
    public UISprite grenade;
    public UISprite medical;
    public UISprite decoy;

    public UISprite recommand;

    public UILabel recommandPrice;
    public UILabel soulStonePrice;

    public UILabel mainGunLabel;
    public UILabel subGunLabel;

    public UILabel[] armorLabel;
    public UILabel[] glovesLabel;
    public UILabel[] grenadeLabel;
    public UILabel[] medicalLabel;
    public UILabel[] decoyLabel;

    public UILabel coins;
    public UILabel soulStone;

    public GameObject buyWP;
    public GameObject buyWP2;
    public GameObject buyWP3;
    public GameObject equip;


    /// <summary>
    /// Index into the GameData gun arrays of the gun on offer. It is set only by recommandNextGun
    /// and keeps its last value once no locked gun remains.
    /// </summary>
    private int recommandGunIndex;
    /// <summary>
    /// Game state that was active before ShowRecommend switched to GAMERECOMMAND.
    /// </summary>
    private GameState preState;

    /// <summary>
    /// Scale per atlas pixel for the equipped-gun icons, so every gun sprite keeps the size per
    /// pixel of the reference sprite the icon was laid out with.
    /// </summary>
    private float sXScale;
    private float sYScale;

    /// <summary>
    /// Same ratio for the recommended-gun icon, which has its own layout size.
    /// </summary>
    private float sXScale2;
    private float sYScale2;

    /// <summary>
    /// Container of the decoy slot, hidden outside zombie mode.
    /// </summary>
    public GameObject decoyObj;

    // Use this for initialization
    void Start()
    {
        // These handlers are reached only through broadcasts, so nothing on this panel responds
        // until Start has run.
        Messenger<string>.AddListener("RecommendBtnResponse", RecommendBtnResponse);
        Messenger.AddListener("ShowRecommend", ShowRecommend);
        Messenger.AddListener("UnlockRecommendGunSuccess", UnlockRecommendGunSuccess);
        Messenger.AddListener("updateRecommend", updateRecommend);

        // Example: with a localScale.x of 120 and a reference sprite 60 pixels wide, sXScale is 2,
        // so a gun sprite 80 pixels wide later gets an x scale of 160.
        sXScale = mainGun.gameObject.transform.localScale.x / mainGun.atlas.GetSprite("ak47_gold").inner.width;
        sYScale = mainGun.gameObject.transform.localScale.y / mainGun.atlas.GetSprite("ak47_gold").inner.height;

        sXScale2 = recommand.gameObject.transform.localScale.x / recommand.atlas.GetSprite("ak47_gold").inner.width;
        sYScale2 = recommand.gameObject.transform.localScale.y / recommand.atlas.GetSprite("ak47_gold").inner.height;
    }
    void Update()
    {

    }

    public void updateRecommend()
    {
        // Concatenating with "" turns the counts into label text.
        coins.text = "" + GameData.coinCount;
        soulStone.text = "" + GameData.mineralCount[(int)MineralClassify.SoulStone];
    }

    public void RecommendBtnResponse(string btnname)
    {
        // Each branch matches an exact button name. The back branch also fires for any name not
        // matched above if Escape went down this frame.
        if ("PlayBtn".Equals(btnname))
        {
            // Zombie mode goes to level selection first; other modes build the map, enter gameplay
            // and broadcast the play UI and game start before hiding the panel.
            if (GameData.curMode == GameMode.ZombieMode)
            {
                recommendObj.SetActiveRecursively(false);
                Messenger.Broadcast("ShowZombieLevel");
            }
            else
            {
                Messenger.Broadcast("CreateMap");
                GameData.gameState = GameState.GAMEPLAY;
                Messenger<bool>.Broadcast("ShowPlay", true);
                Messenger.Broadcast("startGame");
                Messenger.Broadcast("updatePlayData");
                recommendObj.SetActiveRecursively(false);
            }
        }
        else if ("BuyArmor".Equals(btnname))
        {
            recommendObj.SetActiveRecursively(false);
            Messenger<GameState, EQUIPEDType>.Broadcast("ShowStoreEx", GameState.GAMEEQUIP, EQUIPEDType.ARMOR);
            Debug.Log("BuyArmor");
        }
        else if ("BuyMedical".Equals(btnname))
        {
            recommendObj.SetActiveRecursively(false);
            Messenger<GameState, EQUIPEDType>.Broadcast("ShowStoreEx", GameState.GAMEEQUIP, EQUIPEDType.MEDICAL);
        }
        else if ("BuyGrenade".Equals(btnname))
        {
            recommendObj.SetActiveRecursively(false);
            Messenger<GameState, EQUIPEDType>.Broadcast("ShowStoreEx", GameState.GAMEEQUIP, EQUIPEDType.GRENADE);
        }
        else if ("BuyGloves".Equals(btnname))
        {
            recommendObj.SetActiveRecursively(false);
            Messenger<GameState, EQUIPEDType>.Broadcast("ShowStoreEx", GameState.GAMEEQUIP, EQUIPEDType.GLOVES);
        }
        else if ("BuyDecoy".Equals(btnname))
        {
            recommendObj.SetActiveRecursively(false);
            Messenger<GameState, EQUIPEDType>.Broadcast("ShowStoreEx", GameState.GAMEEQUIP, EQUIPEDType.DECOY);
        }
        else if ("ChangeMainGun".Equals(btnname))
        {
            recommendObj.SetActiveRecursively(false);
            Messenger<WPType>.Broadcast("ShowStoreEquipedWeapon", WPType.MAINGUN);
        }
        else if ("ChangeSubGun".Equals(btnname))
        {
            recommendObj.SetActiveRecursively(false);
            Messenger<WPType>.Broadcast("ShowStoreEquipedWeapon", WPType.SUBGUN);
        }
        else if ("AddCoinsBtn".Equals(btnname))
        {
            recommendObj.SetActiveRecursively(false);
            Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESHOP);
        }
        else if ("AddSTBtn".Equals(btnname))
        {
            recommendObj.SetActiveRecursively(false);
            Messenger.Broadcast("ShowLuckySpinner");
        }
        else if ("BuyWPBtn".Equals(btnname))
        {
            // A positive result from Buy means the coin purchase went through; it then takes the
            // same unlock path as the "UnlockRecommendGunSuccess" event.
            if(GameData.Buy(1,GameData.gunsPrice[recommandGunIndex]) > 0){
                UnlockRecommendGunSuccess();
            }
        }
        else if ("BuyWPBtn2".Equals(btnname))
        {
            // The soul-stone purchase repeats the unlock steps of UnlockRecommendGunSuccess
            // inline.
            if (GameData.BuyByST(1, GameData.gunsPriceByST[recommandGunIndex]) > 0)
            {
                GameData.saveGunBActivate(recommandGunIndex, true);
                updateRecommend();

                buyWP.SetActiveRecursively(false);
                buyWP2.SetActiveRecursively(false);
                buyWP3.SetActiveRecursively(false);
                equip.SetActiveRecursively(true);
            }
        }
        else if ("Equip".Equals(btnname))
        {
            bool isMainGun = false;
            // The offered gun counts as a main gun if its index appears anywhere in
            // StoreC.mainGunIndex; otherwise it is saved as the sub gun.
            foreach (int index in StoreC.mainGunIndex)
            {
                if (recommandGunIndex == index)
                {
                    isMainGun = true;
                }
            }

            if (isMainGun)
            {
                // Only the main-gun path also sets curSelectedGun.
                GameData.saveCurSelectedMainGun(recommandGunIndex);
                GameData.curSelectedGun = recommandGunIndex;
            }
            else
            {
                GameData.saveCurSelectedSubGun(recommandGunIndex);
            }

            // Redraw the equipped icons, then offer a fresh locked gun, which resets the buttons
            // to the buy state.
            updateMainSubGun();
            recommandNextGun();
        }
        else if ("BackBtn".Equals(btnname) || Input.GetKeyDown(KeyCode.Escape))
        {
            recommendObj.SetActiveRecursively(false);
            Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESWITCHWEAPONS);
        }
        else if ("BuyWPBtn3".Equals(btnname))
        {
            
        }
    }

    /// <summary>
    /// Marks the offered gun as unlocked, refreshes currency and swaps all three buy buttons for
    /// the equip button.
    /// </summary>
    public void UnlockRecommendGunSuccess()
    {
        GameData.saveGunBActivate(recommandGunIndex, true);
        updateRecommend();

        buyWP.SetActiveRecursively(false);
        buyWP2.SetActiveRecursively(false);
        buyWP3.SetActiveRecursively(false);
        equip.SetActiveRecursively(true);
    }


    public void ShowRecommend()
    {
        // Remember the state so it is known what was active before the panel opened.
        preState = GameData.gameState;
        GameData.gameState = GameState.GAMERECOMMAND;
        recommendObj.SetActiveRecursively(true);

        updateMainSubGun();

        // Sprite names are the PropsClassify value plus a 1-based variant: selected index 0 gives
        // suffix 1. Medical and decoy always use variant 1.
        armor.spriteName = "" + PropsClassify.Armor + (GameData.curSelectedProps[(int)PropsClassify.Armor] + 1);
        gloves.spriteName = "" + PropsClassify.Gloves + (GameData.curSelectedProps[(int)PropsClassify.Gloves] + 1);
        grenade.spriteName = "" + PropsClassify.Grenade + (GameData.curSelectedProps[(int)PropsClassify.Grenade] + 1);
        medical.spriteName = "" + PropsClassify.Medical + (1);
        decoy.spriteName = "" + PropsClassify.Decoy + (1);

        // Row 0 of each CP table holds the owned count for the selected variant. A count of zero
        // or less hides the icon and shows the no-props text instead.
        int count = GameData.ArmorCP[0, GameData.curSelectedProps[(int)PropsClassify.Armor]];
        armorLabel[0].text = "X" + count;
        if (count <= 0)
        {
            armorLabel[1].text = GameData.noPropsStr[(int)PropsClassify.Armor];
            armorLabel[1].gameObject.SetActiveRecursively(true);
            armor.gameObject.SetActiveRecursively(false);
        }
        else
        {
            armor.gameObject.SetActiveRecursively(true);
            armorLabel[1].gameObject.SetActiveRecursively(false);
        }

        count = GameData.GlovesCP[0, GameData.curSelectedProps[(int)PropsClassify.Gloves]];
        glovesLabel[0].text = "X" + count;
        if (count <= 0)
        {
            glovesLabel[1].text = GameData.noPropsStr[(int)PropsClassify.Gloves];
            glovesLabel[1].gameObject.SetActiveRecursively(true);
            gloves.gameObject.SetActiveRecursively(false);

            // Gloves also set the touch size FingerEvent.lSize: a fixed 15 without gloves, else
            // row 2 of GlovesCP, each times AdjustGui.xScale. For example, 20 with an xScale of
            // 1.5 gives 30.
            FingerEvent.lSize = 15f * AdjustGui.xScale;
        }
        else
        {
            gloves.gameObject.SetActiveRecursively(true);
            glovesLabel[1].gameObject.SetActiveRecursively(false);

            FingerEvent.lSize = GameData.GlovesCP[2, GameData.curSelectedProps[(int)PropsClassify.Gloves]] * AdjustGui.xScale;
        }

        count = GameData.GrenadeCP[0, GameData.curSelectedProps[(int)PropsClassify.Grenade]];
        grenadeLabel[0].text = "X" + count;
        if (count <= 0)
        {
            grenadeLabel[1].text = GameData.noPropsStr[(int)PropsClassify.Grenade];
            grenadeLabel[1].gameObject.SetActiveRecursively(true);
            grenade.gameObject.SetActiveRecursively(false);
        }
        else
        {
            grenade.gameObject.SetActiveRecursively(true);
            grenadeLabel[1].gameObject.SetActiveRecursively(false);
        }

        // The count comes from the selected medical variant, even though the sprite is always
        // variant 1.
        count = GameData.MedicalCP[0, GameData.curSelectedProps[(int)PropsClassify.Medical]];
        medicalLabel[0].text = "X" + count;
        if (count <= 0)
        {
            medicalLabel[1].text = GameData.noPropsStr[(int)PropsClassify.Medical];
            medicalLabel[1].gameObject.SetActiveRecursively(true);
            medical.gameObject.SetActiveRecursively(false);
        }
        else
        {
            medical.gameObject.SetActiveRecursively(true);
            medicalLabel[1].gameObject.SetActiveRecursively(false);
        }

        // Decoys are counted only in zombie mode; in other modes the whole decoy slot is hidden.
        if (GameData.curMode == GameMode.ZombieMode)
        {
            count = GameData.DecoyCP[0, GameData.curSelectedProps[(int)PropsClassify.Decoy]];
            decoyLabel[0].text = "X" + count;
            if (count <= 0)
            {
                decoyLabel[1].text = GameData.noPropsStr[(int)PropsClassify.Decoy];
                decoyLabel[1].gameObject.SetActiveRecursively(true);
                decoy.gameObject.SetActiveRecursively(false);
            }
            else
            {
                decoy.gameObject.SetActiveRecursively(true);
                decoyLabel[1].gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            decoyObj.SetActiveRecursively(false);
        }

        // The offer is picked after the props are drawn, and the currency labels are refreshed
        // last.
        recommandNextGun();
        updateRecommend();
    }


    private void equipProp()
    {
    }

    /// <summary>
    /// Draws the equipped guns, resizing each icon so its atlas pixels keep the reference ratio
    /// from Start.
    /// </summary>
    private void updateMainSubGun()
    {
        mainGun.spriteName = GameData.wpSpriteNames[GameData.curSelectedMainGun];
        mainGunLabel.gameObject.SetActiveRecursively(false);

        Vector3 newScale;
        // New scale = sprite pixel size × ratio; z keeps its current value.
        newScale.x = mainGun.atlas.GetSprite(mainGun.spriteName).inner.width * sXScale;
        newScale.y = mainGun.atlas.GetSprite(mainGun.spriteName).inner.height * sYScale;
        newScale.z = mainGun.transform.localScale.z;
        mainGun.transform.localScale = newScale;

        // A sub-gun index of -1 means none is equipped: show the placeholder label and hide the
        // icon.
        if (GameData.curSelectedSubGun == -1)
        {
            subGun.spriteName = "";
            subGunLabel.gameObject.SetActiveRecursively(true);
            subGun.gameObject.SetActiveRecursively(false);
        }
        else
        {
            subGun.spriteName = GameData.wpSpriteNames[GameData.curSelectedSubGun];
            subGunLabel.gameObject.SetActiveRecursively(false);
            subGun.gameObject.SetActiveRecursively(true);

            // Sub-gun icons reuse the main-gun ratios, since both icons were sized from the same
            // reference.
            newScale.x = subGun.atlas.GetSprite(subGun.spriteName).inner.width * sXScale;
            newScale.y = subGun.atlas.GetSprite(subGun.spriteName).inner.height * sYScale;
            newScale.z = subGun.transform.localScale.z;
            subGun.transform.localScale = newScale;
        }
    }

    /// <summary>
    /// Picks a random gun whose gunBActivate entry is false and shows its coin and soul-stone
    /// prices.
    /// </summary>
    private void recommandNextGun()
    {
        ArrayList noUnlockGunIndex = new ArrayList();

        for (var i = 0; i < GameData.gunBActivate.Length; i++)
        {
            if (!GameData.gunBActivate[i])
            {
                noUnlockGunIndex.Add(i);
            }
        }

        if (noUnlockGunIndex.Count > 0)
        {
            // The integer Random.Range excludes its maximum, so with 3 locked guns the pick is 0,
            // 1 or 2.
            int randomIndex = Random.Range(0, noUnlockGunIndex.Count);
            recommandGunIndex = (int)noUnlockGunIndex[randomIndex];

            recommand.spriteName = GameData.wpSpriteNames[recommandGunIndex];

            recommandPrice.text = "" + GameData.gunsPrice[recommandGunIndex];
            soulStonePrice.text = "" + GameData.gunsPriceByST[recommandGunIndex];

            // Buy-by-coins and buy-by-soul-stone buttons are shown; buyWP3 and equip stay hidden
            // until a purchase succeeds.
            buyWP.SetActiveRecursively(true);
            buyWP3.SetActiveRecursively(false);
            buyWP2.SetActiveRecursively(true);
            equip.SetActiveRecursively(false);

            Vector3 newScale;
            newScale.x = recommand.atlas.GetSprite(recommand.spriteName).inner.width * sXScale2;
            newScale.y = recommand.atlas.GetSprite(recommand.spriteName).inner.height * sYScale2;
            newScale.z = recommand.transform.localScale.z;
            recommand.transform.localScale = newScale;
        }
        else
        {
            // Every gun is unlocked: hide the offer and every purchase or equip button.
            recommand.gameObject.SetActiveRecursively(false);
            buyWP.SetActiveRecursively(false);
            buyWP2.SetActiveRecursively(false);
            buyWP3.SetActiveRecursively(false);
            equip.SetActiveRecursively(false);
        }
    }
}
