/*
 * Drives the store menu of the game. It switches which sub-panel (map, shop, equipment, weapons or
 * profile) is visible according to a GameState that it writes into GameData.gameState, and it
 * turns button names into purchases, equip choices and paging through weapon lists. Other
 * components reach it through Messenger events registered in Start. ResponseStoreBtn handles
 * menu-wide buttons first and then forwards the same name to the handler of whichever panel
 * GameData.gameState names. The static fields curSelectWP, wpType, bEquipedGun and preGameState
 * carry the weapon selection and the screen to return to between calls. Every purchase goes
 * through GameData.Buy and GameData's save methods, then refreshes the counters with
 * updateStoreData and usually redraws by calling ShowStore again.
 */
using System;
using UnityEngine;

/// <summary>
/// Start must run before the weapon panel is drawn, because ShowWeapons multiplies by the scale
/// factors measured there.
/// </summary>
public class StoreC : MonoBehaviour
{
    /// <summary>
    /// Root of the whole menu. ShowStore activates it recursively, and PlayBtn, BackBtn, the lucky
    /// spinner buttons and the recommend return path hide it.
    /// </summary>
    public GameObject storesObj;                //主要是 菜单界面的组件

    public GameObject wpObj;                //武器界面,跳转到武器界面控件
    public GameObject shopObj;              //商店界面，跳转到商品界面控件   
    public GameObject equipedTabObj;        //武器，防具，配置选项界面。

    public GameObject profile;

    
    public UISlicedSprite ssMode;       //当前选中的模式背景

    public UISprite[] wpBgs;            //当前武器背景精灵
    /// <summary>
    /// Thumbnail row of the weapon panel. ShowWeapons writes countInPage (3) slots, and Start reads
    /// wps[1], so the array needs at least three entries.
    /// </summary>
    public UISprite[] wps;              //当前武器精灵

    /// <summary>
    /// Large picture of the selected weapon. Its atlas is also the one used to look up sprite sizes
    /// for every thumbnail.
    /// </summary>
    public UISprite mainwp;             //当前选中武器精灵控制

    /// <summary>
    /// Position of the leftmost thumbnail inside the active weapon list. The selected weapon is the
    /// one at startPos + 1, which is the middle slot, wrapped once past the end of the list.
    /// </summary>
    private int startPos = 0;           //武器起始位置
    /// <summary>
    /// Each category array holds indices into the parallel GameData weapon arrays (wpSpriteNames,
    /// gunsAttackPower, LV, gunsPrice and so on), listed in display order.
    /// </summary>
    private int[] wpRifleIndex = { 0,1,6,7,8,9,10 };
    private int[] wpShotgunIndex = { 5,19};
    private int[] wpHeavyMachineGunIndex = { 2,14,3,13,12,11,18 };
    private int[] wpHandGunIndex = { 20,21 };
    public static int[] wpSniperIndex = { 4,15,16,17 };
    /// <summary>
    /// Exactly the rifle list followed by the heavy machine gun list. Being in this array is what
    /// makes EquipBtn and UnlockGunSuccess save a weapon as the main gun instead of the sub gun.
    /// </summary>
    public static int[] mainGunIndex = { 0,1,6,7,8,9,10,2,14,3,13,12,11 ,18}; //主武器
    /// <summary>
    /// Exactly the sniper, shotgun and handgun lists joined in that order. The weapon panel shows
    /// this list when it is opened for the sub gun slot.
    /// </summary>
    public static int[] subGunIndex = { 4, 15, 16, 17,5,19,20,21 };//副武器

    /// <summary>
    /// Holds a GameData weapon index, not a position in a list. ShowWeapons sets it from the middle
    /// slot, and the unlock, bullet, equip and upgrade buttons act on it.
    /// </summary>
    public static int curSelectWP = 4;        //当前选中武器
    /// <summary>
    /// Chooses which index list ShowWeapons and the paging buttons walk through. ALLWP walks
    /// wpSpriteNames directly, without an index array.
    /// </summary>
    public static WPType wpType = WPType.ALLWP;
    /// <summary>
    /// Set when the weapon panel is opened from the equipment flow. While it is set, ShowWeapons
    /// offers only the main and sub gun tabs, and EquipBtn or BackBtn return to preGameState and
    /// then clear it.
    /// </summary>
    public static bool bEquipedGun = false;   // 是否临时更换武器
    public UILabel dmg;                       //武器攻击力
    public UISlider dmgSlider;
    public UILabel frate;                     //武器射速
    public UILabel reload;                    //武器装弹时间
    public UILabel cip;                       //武器弹夹弹量
    public UILabel clipr;                     //备用弹药量
    /// <summary>
    /// Parallel to unstars, with at least starsCount entries. For a weapon level L, the first L
    /// entries are lit and the rest show their unlit counterpart.
    /// </summary>
    public GameObject[] stars;                //武器等级
    public GameObject[] unstars;

    public GameObject equipBtnObj;
    public GameObject buyBulletBtnObj;

    public GameObject unlockBtnObj;
    public GameObject unlockBtnObj2;
    public GameObject unlock2BtnObj;

    public GameObject upgradeBtnObj;
    public GameObject equipedObj;
    public UILabel unlockCoins;                //解锁武器价格
    public UILabel unlockSoulStone;
    public UILabel coins;                       //金币数量
    public UILabel soulStone;
    public UILabel upgrade;                    //升级信息

    /// <summary>
    /// ShowWeapons toggles entries 0 to 7. The first six are shown outside the equipment flow, and
    /// only the last two are shown inside it.
    /// </summary>
    public GameObject[] leftItemsBtn;           //左侧选项

    public UILabel bulletsCoins;              //子弹价格
    public UILabel gunName;                   //武器名称
    //物品面板
    public UILabel[] pCount;                  //道具数量
    public UILabel[] pDesc;                   //道具描述
    public UILabel[] pName;                   //道具名字
    public UILabel[] pPrice;                  //道具价格
    public GameObject buyBtn1;                //按钮1
    public GameObject buyBtn2;
    public UISprite[] pSprite;                //道具选择的精灵
    /// <summary>
    /// Equipment summary slots, together with emptyLabel at the same index. Indices 0–4 are gloves,
    /// armor, medical, grenade and decoy, 5 is the main gun, 6 the sub gun and 7 the radar. Each
    /// slot shows either its sprite or the empty label, never both.
    /// </summary>
    public UISprite[] equipedSprite;          //道具装备
    public UILabel[] emptyLabel;              //装备界面的几个装备空缺
    /// <summary>
    /// Second and third rows of the item list. They are hidden for medical, decoy and radar, which
    /// only use row 0.
    /// </summary>
    public GameObject item2Obj;
    public GameObject item3Obj;
    public UILabel[] buyCount;                //购买个数
    /// <summary>
    /// Per-row equip buttons. ShowEquiped hides them for the single-row categories (medical, decoy
    /// and radar).
    /// </summary>
    public GameObject[] equipBtns;            //选择按钮
    /// <summary>
    /// Screen the store returns to after the equipment flow. The store also compares it against
    /// GAMEMAP, GAMEOVER and GAMEPAUSE to decide whether to broadcast ShowTuiJian.
    /// </summary>
    public static GameState preGameState;     //游戏上一个游戏状态
    public UILabel defense;                    //玩家在线玩法中防御值
    public UILabel competitiveMode;
    public UILabel zombieMode;
    public UILabel mixedMode;
    /// <summary>
    /// ResponseProfileBtn parses its label text as an int. ShowStore pre-fills it when the profile
    /// opens.
    /// </summary>
    public UIInput defenseInput;

    /// <summary>
    /// Holds one label per GameData.mineralCount entry, filled by index, so the array must not be
    /// longer than mineralCount.
    /// </summary>
    public UILabel[] oresCount;

    /// <summary>
    /// Filled from text templates by replacing placeholder tokens. defense2 uses "$", "AA", "SS"
    /// and "CC"; defense3 uses "DD" and "XX".
    /// </summary>
    public UILabel defense2;                 //描述
    public UILabel defense3;                 //描述

    //商店
    public GameObject bank;
    /// <summary>
    /// Filled by index from GameData.suitePrice. The suite buy buttons read entries 0 through 5.
    /// </summary>
    public UILabel[] suitePrice;
    public GameObject suite;

    /// <summary>
    /// Item category that the equipment panel lists and that buyProps and equipProps act on. It
    /// starts as GRENADE and is changed by ShowStoreEx and the Item buttons.
    /// </summary>
    private EQUIPEDType equipedType = EQUIPEDType.GRENADE;
    /// <summary>
    /// World scale per atlas pixel of the reference sprite "ak47_gold". Multiplying another
    /// sprite's inner size by this factor gives it the same pixel-to-world ratio. For example, a
    /// localScale.x of 200 over a width of 100 gives 2, so an 80-pixel-wide sprite gets a scale of
    /// 160.
    /// </summary>
    private float sXScale;
    private float sYScale;

    /// <summary>
    /// Same ratio as above, but measured on a thumbnail slot instead of the main picture.
    /// </summary>
    private float sXScale2;
    private float sYScale2;

    /// <summary>
    /// Length of the active weapon list. ResponseWeapponsBtn recomputes it before every paging
    /// step.
    /// </summary>
    private int itemAllCount;                    //武器总数
    /// <summary>
    /// Number of thumbnails drawn per page. It must not exceed wps.Length.
    /// </summary>
    private int countInPage = 3;                 //每一页3个
    /// <summary>
    /// Maximum weapon level. ShowWeapons and LvUpGradeBtn treat LV 5 as the cap.
    /// </summary>
    private int starsCount = 5;

    /// <summary>
    /// When true, opening the shop shows the bank sub-panel; otherwise it shows the suite
    /// sub-panel.
    /// </summary>
    private bool bBank = true;
    // Use this for initialization
    void Start()
    {
        // Other components open or refresh the store by broadcasting these event names, so the
        // handlers must be registered before anything sends them.
        Messenger<GameState>.AddListener("ShowStore", ShowStore);
        Messenger<GameState,EQUIPEDType>.AddListener("ShowStoreEx", ShowStoreEx);
        Messenger<WPType>.AddListener("ShowStoreEquipedWeapon", ShowStoreEquipedWeapon);

        Messenger<string>.AddListener("ResponseStoreBtn", ResponseStoreBtn);
        Messenger.AddListener("UnlockGunSuccess", UnlockGunSuccess);
        Messenger.AddListener("updateStoreData", updateStoreData);

        // Initial value only. ResponseWeapponsBtn overwrites it with the active list's length
        // before paging.
        itemAllCount = GameData.wpSpriteNames.Length;


        //获得武器背景 预设缩放系数
        sXScale = mainwp.gameObject.transform.localScale.x / mainwp.atlas.GetSprite("ak47_gold").inner.width;
        // Measured once, from the scale set in the scene. ShowWeapons later overwrites mainwp's
        // localScale, so measuring again after that would start from a resized value.
        sYScale = mainwp.gameObject.transform.localScale.y / mainwp.atlas.GetSprite("ak47_gold").inner.height;

        // Uses the middle thumbnail, wps[1], against the same reference sprite.
        sXScale2 = wps[1].gameObject.transform.localScale.x / mainwp.atlas.GetSprite("ak47_gold").inner.width;
        sYScale2 = wps[1].gameObject.transform.localScale.y / mainwp.atlas.GetSprite("ak47_gold").inner.height;
        
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Copies the coin count and the soul stone entry of mineralCount from GameData into the header
    /// labels. It runs at the end of ShowStore and after each successful purchase.
    /// </summary>
    private void updateStoreData()
    {
        coins.text = "" + GameData.coinCount;
        // The profile panel lists the whole mineralCount array.
        soulStone.text = "" + GameData.mineralCount[(int)MineralClassify.SoulStone];
    }

    /// <summary>
    /// Enters the equipment flow for a given item category. It sets bEquipedGun and preGameState
    /// first, so that ShowStore keeps the screen recorded here instead of overwriting it.
    /// </summary>
    public void ShowStoreEx(GameState gameState, EQUIPEDType equipedType)
    {
        bEquipedGun = true;
        preGameState = GameData.gameState;    
        this.equipedType = equipedType;
        ShowStore(gameState);
    }

    /// <summary>
    /// Opens the weapon panel limited to the main or the sub gun list.
    /// </summary>
    public void ShowStoreEquipedWeapon(WPType wType)
    {
        if (Lead.bLead)
        {
            // subGunIndex.Length - 1 is 7, so the middle slot is position 8. For SUBGUN, 8 wraps
            // to 0, which selects weapon 4. For MAINGUN, 8 is in range and selects
            // mainGunIndex[8], which is 14.
            startPos = StoreC.subGunIndex.Length-1;
        }
        else
        {
            startPos = 0;            
        }

        Debug.Log(startPos);
        bEquipedGun = true;
        preGameState = GameData.gameState;
        wpType = wType;
        // ShowStore's override of startPos to 6 applies only to ALLWP, so the startPos set here
        // survives for MAINGUN and SUBGUN.
        ShowStore(GameState.GAMESWITCHWEAPONS);
    }

    /// <summary>
    /// Central entry point for switching panels. It records the previous state, writes the new one
    /// to GameData.gameState, shows the matching sub-panel, refreshes the counters and may
    /// broadcast ShowTuiJian.
    /// </summary>
    public void ShowStore(GameState gameState)
    {
        // Broadcasts ShowNextLead2 and then clears bFirstLead2, so that later openings do not send
        // it again.
        if (Lead.bLead2 && !Lead.bLead&&Lead.bFirstLead2)
        {
            Messenger.Broadcast("ShowNextLead2");
            Lead.bFirstLead2 = false;
        }
        // The equipment flow keeps the screen it was opened from, set by the call that opened it.
        if (!bEquipedGun)
        {
            // Outside the equipment flow, the state being left becomes the return target.
            preGameState = GameData.gameState;
        }
        // Activating the root recursively turns on every child panel, so each case below must hide
        // the panels it does not want. Reordering these steps would leave several panels visible
        // at once.
        storesObj.SetActiveRecursively(true);
        // ResponseStoreBtn dispatches on this value, so it decides which panel handler receives
        // later button presses.
        GameData.gameState = gameState;
        switch (GameData.gameState)
        {
            // Hides every sub-panel and leaves the map to the ShowMap listener.
            case GameState.GAMEMAP:
                wpObj.SetActiveRecursively(false);
                equipedTabObj.SetActiveRecursively(false);  //主要是 武器，防具，配置选项界面。
                shopObj.SetActiveRecursively(false);
                profile.SetActiveRecursively(false);
                Messenger<bool>.Broadcast("ShowMap", true);
                break;
            case GameState.GAMESHOP:
                wpObj.SetActiveRecursively(false);
                equipedTabObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(true);
                profile.SetActiveRecursively(false);

                Messenger<bool>.Broadcast("ShowMap", false);
                if (bBank)
                {
                    bank.SetActiveRecursively(true);
                    suite.SetActiveRecursively(false);
                }
                else
                {
                    bank.SetActiveRecursively(false);
                    suite.SetActiveRecursively(true);
                }
                // Reads GameData.suitePrice by label index and appends the currency text
                // GameData.coinstr.
                for (int i = 0; i < suitePrice.Length; i++)
                {
                    suitePrice[i].text = "" + GameData.suitePrice[i]+GameData.coinstr;
                }

                break;
            // ShowEquiped does its own panel toggling and also sets the state again.
            case GameState.GAMEEQUIP:
                ShowEquiped();
                break;
            case GameState.GAMESWITCHWEAPONS:	//武器面板
                // With ALLWP, the middle slot becomes position 7 of wpSpriteNames.
                if (Lead.bLead &&wpType== WPType.ALLWP)
                {
                    startPos = 6;
                }
                ShowWeapons();
                break;
            case GameState.GAMEPROFILE:
                if(Lead.bLead)
                {
                    // While Lead.bLead is set, the amount is fixed at 100. Otherwise an empty
                    // field is filled with GameData.inputCoins, and any text the player typed is
                    // kept.
                    defenseInput.label.text = "100";
                }
                else if(string.Empty.Equals(defenseInput.label.text))
                {
                    defenseInput.label.text = GameData.inputCoins;
                }
                wpObj.SetActiveRecursively(false);
                equipedTabObj.SetActiveRecursively(false);  //主要是 武器，防具，配置选项界面。

                shopObj.SetActiveRecursively(false);
                profile.SetActiveRecursively(true);

                Messenger<bool>.Broadcast("ShowMap", false);
                defense.text = "" + GameData.defensePower;
                // Builds each stat as a caption followed by its value. Both arrays need at least
                // four entries.
                competitiveMode.text = GameData.win + GameData.competitiveMode[0] + " " + GameData.lost + GameData.competitiveMode[1] + " " + GameData.kill+ GameData.competitiveMode[2] + " " + GameData.headshot+ GameData.competitiveMode[3];
                mixedMode.text = GameData.win + GameData.mixedMode[0] + " " + GameData.lost + GameData.mixedMode[1] + " " + GameData.kill + GameData.mixedMode[2] + " " + GameData.headshot + GameData.mixedMode[3];
                // Reads the first five entries of mapNames and mapLv, with a line break after the
                // third map.
                zombieMode.text = GameData.mapNames[0]+" Lv."+GameData.mapLv[0]+" "+GameData.mapNames[1] + " Lv." + GameData.mapLv[1] + " " + GameData.mapNames[2] + " Lv." + GameData.mapLv[2] + "\r\n" +
                    GameData.mapNames[3] + " Lv." + GameData.mapLv[3] + " " + GameData.mapNames[4] + " Lv." + GameData.mapLv[4] ;
                for (int i = 0; i < oresCount.Length; i++)
                {
                    oresCount[i].text = "" + GameData.mineralCount[i];
                }

                // curMap is used as a 1-based map number, so entry curMap - 1 supplies the level
                // and the name. A curMap of 0 would index -1.
                defense2.text = GameData.adddefense2.Replace("$", ""+GameData.mapLv[GameData.curMap-1]);
                // f = 2.5 × (lv² × 2.25 + 4). For level 2 this is 2.5 × (9 + 4) = 32.5.
                float f = 2.5f * (GameData.mapLv[GameData.curMap-1] * GameData.mapLv[GameData.curMap-1] * 2.25f + 4f);
                defense2.text = defense2.text.Replace("AA", "" + f);
                defense2.text = defense2.text.Replace("SS", GameData.mapNames[GameData.curMap - 1]);

                // f2 is f reduced by defense power. For f = 32.5 and a defense of 1000, f2 = 32.5
                // / 1.5 ≈ 21.67.
                float f2 = f / (0.0005f * GameData.defensePower + 1);
                defense2.text = defense2.text.Replace("CC", "" + f2);

                if (f2 >= 20f)
                {
                    // f3 = (f / 15 - 1) × 2000 is the defense power at which f / (0.0005 × d + 1)
                    // falls to exactly 15. For f = 32.5 this gives ≈ 2333.3, which explains the
                    // literal 15 put into "XX".
                    float f3 = (f / 15-1)*2000;
                    defense3.text = GameData.adddefense3.Replace("DD", "" + f3);
                    defense3.text = defense3.text.Replace("XX", "" + 15);
                }
                else
                {
                    // profile.SetActiveRecursively(true) earlier in this case reactivates this
                    // label on every opening, so whether it is hidden is decided again each time.
                    defense3.gameObject.SetActiveRecursively(false);
                }
                
                break;
        }
        // Runs after every state, including the map.
        updateStoreData();
        //推荐
        if(preGameState == GameState.GAMEMAP || preGameState == GameState.GAMEOVER || preGameState == GameState.GAMEPAUSE)
        {
            // Sent only when the store was entered from the map, the game-over screen or the pause
            // screen.
            Messenger.Broadcast("ShowTuiJian");
        }
    }
    /// <summary>
    /// 展示装备数据
    /// </summary>
    /// <param name="spriteIndex"></param>
    /// <param name="propC"></param>
    /// <param name="CP"></param>
    /// <param name="count"></param>
    void ShowEquipedItem(int spriteIndex,PropsClassify propC,int[,] CP,int count)
    {
        // Sprite names are the enum name followed by a 1-based variant number. For example,
        // Grenade at index 1 gives "Grenade2".
        string classify = "" + propC;
        // CP row 0 holds owned counts and row 1 holds prices, both indexed by variant. The stored
        // selection is kept only while it is set (not -1) and at least one of it is owned.
        if (GameData.curSelectedProps[(int)propC] != -1 && CP[0,GameData.curSelectedProps[(int)propC]] > 0)
        {
            equipedSprite[spriteIndex].gameObject.SetActiveRecursively(true);
            equipedSprite[spriteIndex].spriteName = classify + (GameData.curSelectedProps[(int)propC]+1);
            emptyLabel[spriteIndex].gameObject.SetActiveRecursively(false);
        }
        else
        {

            // Otherwise the first owned variant becomes the selection and is written back to
            // curSelectedProps.
            int index = 0;
            for (index = 0; index < count; index++)
            {
                if (CP[0,index] > 0)
                {
                    equipedSprite[spriteIndex].gameObject.SetActiveRecursively(true);
                    equipedSprite[spriteIndex].spriteName = classify + ( index+1);
                    emptyLabel[spriteIndex].gameObject.SetActiveRecursively(false);
                    GameData.curSelectedProps[(int)propC] = index;
                    break;
                }
            }
            // If no variant is owned, the loop ends with index equal to count. The slot then shows
            // the category's noPropsStr text, and curSelectedProps is left as it was.
            if (index >= count)
            {
                equipedSprite[spriteIndex].gameObject.SetActiveRecursively(false);
                emptyLabel[spriteIndex].text = GameData.noPropsStr[(int)propC];
                emptyLabel[spriteIndex].gameObject.SetActiveRecursively(true);
            }
        }
    }
    /// <summary>
    /// 展示配置
    /// </summary>
    public void ShowEquiped()
    {
        // Also called directly by ResponseEquipedBtn and buyProps' redraw path, so it sets the
        // state itself.
        GameData.gameState = GameState.GAMEEQUIP;

        wpObj.SetActiveRecursively(false);
        equipedTabObj.SetActiveRecursively(true);
        shopObj.SetActiveRecursively(false);
        profile.SetActiveRecursively(false);
        Messenger<bool>.Broadcast("ShowMap", false);

        // Slot numbers follow the equipedSprite layout. Gloves, armor and grenade have 3 variants
        // each; medical and decoy have 1.
        ShowEquipedItem(0, PropsClassify.Gloves, GameData.GlovesCP, 3);
        ShowEquipedItem(1, PropsClassify.Armor, GameData.ArmorCP, 3);
        ShowEquipedItem(2, PropsClassify.Medical, GameData.MedicalCP, 1);
        ShowEquipedItem(3, PropsClassify.Grenade, GameData.GrenadeCP, 3);
        ShowEquipedItem(4, PropsClassify.Decoy, GameData.DecoyCP, 1);


        // A negative value means no main gun is chosen, and the slot then shows the first
        // noMainSubGun text.
        if (GameData.curSelectedMainGun >= 0)
        {
            equipedSprite[5].gameObject.SetActiveRecursively(true);
            equipedSprite[5].spriteName = GameData.wpSpriteNames[GameData.curSelectedMainGun];
            emptyLabel[5].gameObject.SetActiveRecursively(false);
        }
        else
        {
            equipedSprite[5].gameObject.SetActiveRecursively(false);
            emptyLabel[5].text = GameData.noMainSubGun[0];
            emptyLabel[5].gameObject.SetActiveRecursively(true);
        }
        if (GameData.curSelectedSubGun >= 0)
        {
            equipedSprite[6].gameObject.SetActiveRecursively(true);
            equipedSprite[6].spriteName = GameData.wpSpriteNames[GameData.curSelectedSubGun];
            emptyLabel[6].gameObject.SetActiveRecursively(false);
        }
        else
        {
            equipedSprite[6].gameObject.SetActiveRecursively(false);
            emptyLabel[6].text = GameData.noMainSubGun[1];
            emptyLabel[6].gameObject.SetActiveRecursively(true);
        }
        if (GameData.bRadar)
        {
            equipedSprite[7].gameObject.SetActiveRecursively(true);
            emptyLabel[7].gameObject.SetActiveRecursively(false);
        }
        else
        {
            equipedSprite[7].gameObject.SetActiveRecursively(false);
            emptyLabel[7].text = GameData.noMainSubGun[2];
            emptyLabel[7].gameObject.SetActiveRecursively(true);
        }
        // Each pass rewrites the shared buttons and rows. Single-row categories write row 0 on
        // every pass, so the result does not depend on pCount.Length beyond row 0.
        for (int i = 0; i < pCount.Length; i++)
        {

            switch (equipedType)
            {
                case EQUIPEDType.GRENADE:
                    buyBtn1.SetActiveRecursively(true);
                    buyBtn2.SetActiveRecursively(false);
                    pCount[i].text =GameData.count+ GameData.GrenadeCP[0, i];
                    // Grenades and medical kits are sold in fives, so the shown price is five
                    // times the unit price. This matches the " X5" caption and buyProps' Buy(5,
                    // …).
                    pPrice[i].text = "" + GameData.GrenadeCP[1, i]*5;
                    pName[i].text = GameData.GrenadeClassify[0, i];
                    pDesc[i].text = GameData.GrenadeClassify[1, i];
                    pSprite[i].spriteName = "" + PropsClassify.Grenade + (i + 1);
                    item2Obj.SetActiveRecursively(true);
                    item3Obj.SetActiveRecursively(true);
                    buyCount[i].text = " X5\r\n"+GameData.buy;
                    break;
                case EQUIPEDType.ARMOR:
                    buyBtn1.SetActiveRecursively(true);
                    buyBtn2.SetActiveRecursively(false);
                    pCount[i].text =GameData.count+ GameData.ArmorCP[0, i];
                    pPrice[i].text = "" + GameData.ArmorCP[1, i];
                    pName[i].text = GameData.ArmorClassify[0, i];
                    pDesc[i].text = GameData.ArmorClassify[1, i];
                    pSprite[i].spriteName = "" + PropsClassify.Armor + (i + 1);
                    item2Obj.SetActiveRecursively(true);
                    item3Obj.SetActiveRecursively(true);
                    buyCount[i].text = " X1\r\n" + GameData.buy;
                    break;
                case EQUIPEDType.GLOVES:
                    buyBtn1.SetActiveRecursively(true);
                    buyBtn2.SetActiveRecursively(false);
                    pCount[i].text =GameData.count+ GameData.GlovesCP[0, i];
                    pPrice[i].text = "" + GameData.GlovesCP[1, i];
                    pName[i].text = GameData.GlovesClassify[0, i];
                    pDesc[i].text = GameData.GlovesClassify[1, i];
                    pSprite[i].spriteName = "" + PropsClassify.Gloves + (i + 1);
                    item2Obj.SetActiveRecursively(true);
                    item3Obj.SetActiveRecursively(true);
                    buyCount[i].text = " X1\r\n" + GameData.buy;
                    break;
                case EQUIPEDType.MEDICAL:
                    buyBtn1.SetActiveRecursively(true);
                    buyBtn2.SetActiveRecursively(false);
                    pCount[0].text =GameData.count+ GameData.MedicalCP[0, 0];
                    pPrice[0].text = "" + GameData.MedicalCP[1, 0]*5;
                    pName[0].text = GameData.MedicalClassify[0, 0];
                    pDesc[0].text = GameData.MedicalClassify[1, 0];
                    pSprite[0].spriteName = "" + PropsClassify.Medical + (1);
                    item2Obj.SetActiveRecursively(false);
                    item3Obj.SetActiveRecursively(false);
                    buyCount[0].text = " X5\r\n" + GameData.buy;

                    foreach (GameObject obj in equipBtns)
                    {
                        obj.SetActiveRecursively(false);
                    }
                    break;
                case EQUIPEDType.DECOY:
                    buyBtn1.SetActiveRecursively(true);
                    buyBtn2.SetActiveRecursively(false);
                    pCount[0].text= GameData.count + GameData.DecoyCP[0, 0];
                    pPrice[0].text = "" + GameData.DecoyCP[1, 0];
                    pName[0].text = GameData.DecoyClassify[0, 0];
                    pDesc[0].text = GameData.DecoyClassify[1, 0];
                    pSprite[0].spriteName = "" + PropsClassify.Decoy + (1);
                    item2Obj.SetActiveRecursively(false);
                    item3Obj.SetActiveRecursively(false);
                    buyCount[0].text = " X1\r\n" + GameData.buy;

                    foreach (GameObject obj in equipBtns)
                    {
                        obj.SetActiveRecursively(false);
                    }
                    break;
                case EQUIPEDType.RADAR:
                    // Radar is a single owned flag, so the count shows 1 or 0 and the buy button
                    // is hidden once the radar is owned.
                    pPrice[0].text = "" + GameData.radarPrice;

                    if (GameData.bRadar)
                    {
                        pCount[0].text = GameData.count + 1;
                        buyBtn1.SetActiveRecursively(false);
                    }
                    else
                    {
                        pCount[0].text = GameData.count + 0;
                        buyBtn1.SetActiveRecursively(true);
                    }

                    buyBtn2.SetActiveRecursively(false);                 
                    pName[0].text = GameData.radar;
                    pDesc[0].text = GameData.radarDesc;
                    pSprite[0].spriteName = "radar";
                    item2Obj.SetActiveRecursively(false);
                    item3Obj.SetActiveRecursively(false);
                    buyCount[0].text = "" + GameData.buy;
                    foreach (GameObject obj in equipBtns)
                    {
                        obj.SetActiveRecursively(false);
                    }
                    break;
            }
        }

    }



    /// <summary>
    /// Item names are shared with the weapon panel's handler; ResponseStoreBtn only sends them here
    /// while the state is GAMEEQUIP. BuyBtn and EquipBtn numbers 1–3 map to rows 0–2 of the current
    /// category.
    /// </summary>
    public void ResponseEquipedBtn(string btnname)
    {
        if ("Item1Btn".Equals(btnname))
        {
            equipedType = EQUIPEDType.GLOVES;
            ShowEquiped();
        }
        else if ("Item2Btn".Equals(btnname))
        {
            equipedType = EQUIPEDType.ARMOR;
            ShowEquiped();
        }
        else if ("Item3Btn".Equals(btnname))
        {
            equipedType = EQUIPEDType.MEDICAL;
            ShowEquiped();
        }
        else if ("Item4Btn".Equals(btnname))
        {
            equipedType = EQUIPEDType.GRENADE;
            ShowEquiped();
        }
        else if ("Item5Btn".Equals(btnname))
        {
            equipedType = EQUIPEDType.DECOY;
            ShowEquiped();
        }
        else if ("Item6Btn".Equals(btnname))
        {
            // Item6Btn and Item7Btn leave this panel for the weapon panel filtered to main or sub
            // guns, with bEquipedGun set so that equipping returns here.
            ShowStoreEquipedWeapon(WPType.MAINGUN);
        }
        else if ("Item7Btn".Equals(btnname))
        {
            ShowStoreEquipedWeapon(WPType.SUBGUN);
        }
        else if ("Item8Btn".Equals(btnname))
        {
            equipedType = EQUIPEDType.RADAR;
            ShowEquiped();
        }
		
        else if ("BuyBtn1".Equals(btnname))
        {
            buyProps(0);
        }
        else if ("BuyBtn2".Equals(btnname))
        {
            buyProps(1);
        }
        else if ("BuyBtn3".Equals(btnname))
        {
            buyProps(2);
        }
		
        else if ("EquipBtn1".Equals(btnname))
        {
            equipProps(0);
        }
        else if ("EquipBtn2".Equals(btnname))
        {
            equipProps(1);
        }
        else if ("EquipBtn3".Equals(btnname))
        {
            equipProps(2);
        }
    }

    /// <summary>
    /// Saves the chosen row even when none are owned, and then shows a message. The redraw through
    /// ShowEquipedItem then finds a zero count and moves the selection to the first owned variant.
    /// Only grenade, armor and gloves react; other categories fall through.
    /// </summary>
    private void equipProps(int pi)
    {
        switch (equipedType)
        {
            case EQUIPEDType.GRENADE:
                GameData.curSelectedProps[(int)PropsClassify.Grenade] = pi;
                if (GameData.GrenadeCP[0, pi] <= 0)
                {
                    Messenger<string>.Broadcast("showMsg", GameData.nostr + GameData.GrenadeClassify[0,pi]);
                }
                ShowStore(GameState.GAMEEQUIP);
                break;
            case EQUIPEDType.ARMOR:
                GameData.curSelectedProps[(int)PropsClassify.Armor] = pi;
                if (GameData.ArmorCP[0, pi] <= 0)
                {
                    Messenger<string>.Broadcast("showMsg", GameData.nostr + GameData.ArmorClassify[0, pi]);
                }
                ShowStore(GameState.GAMEEQUIP);
                break;
            case EQUIPEDType.GLOVES:
                GameData.curSelectedProps[(int)PropsClassify.Gloves] = pi;
                if (GameData.GlovesCP[0, pi] <= 0)
                {
                    Messenger<string>.Broadcast("showMsg", GameData.nostr+ GameData.GlovesClassify[0, pi]);
                }
                ShowStore(GameState.GAMEEQUIP);
                break;
        }
    }

    /// <summary>
    /// GameData.Buy receives a pack size and a unit price. Whatever nonzero value it returns is
    /// added to the saved count, for example 3 owned plus a return of 5 saves 8.
    /// </summary>
    private void buyProps(int pi)
    {
        int r = 0;
        switch (equipedType)
        {
            case EQUIPEDType.GRENADE:
                r = GameData.Buy(5, GameData.GrenadeCP[1, pi]);   
                if (r != 0)
                {
                    GameData.savePropCount((int)PropsClassify.Grenade, pi, GameData.GrenadeCP[0, pi]  + r, true);
                    updateStoreData();
                }
                break;
            case EQUIPEDType.ARMOR:
                r = GameData.Buy(1, GameData.ArmorCP[1, pi]);
                if (r != 0)
                {
                    GameData.savePropCount((int)PropsClassify.Armor, pi, GameData.ArmorCP[0, pi]  + r, true);
                    updateStoreData();
                }
                break;
            case EQUIPEDType.GLOVES:
                r = GameData.Buy(1, GameData.GlovesCP[1, pi]);
                if (r != 0)
                {
                    GameData.savePropCount((int)PropsClassify.Gloves, pi, GameData.GlovesCP[0, pi] + r, true);
                    updateStoreData();
                }
                break;
            case EQUIPEDType.MEDICAL:
                r = GameData.Buy(5, GameData.MedicalCP[1, pi]);
                if (r != 0)
                {
                    GameData.savePropCount((int)PropsClassify.Medical, pi, GameData.MedicalCP[0, pi]  + r, true);
                    updateStoreData();
                }
                break;
            case EQUIPEDType.DECOY:
                r = GameData.Buy(1, GameData.DecoyCP[1, pi]);
                if (r != 0)
                {
                    GameData.savePropCount((int)PropsClassify.Decoy, pi, GameData.DecoyCP[0, pi]  + r, true);
                    updateStoreData();
                }
                break;
            case EQUIPEDType.RADAR:
                r = GameData.Buy(1, GameData.radarPrice);
                if(r > 0)
                {
                    // Radar purchases only set the owned flag; no count is stored.
                    GameData.saveBRadar(true);
                    updateStoreData();
                }
                break;
        }
        // The panel is redrawn only on a positive result. The counters above were already
        // refreshed for any nonzero one.
        if (r > 0)
        {
            ShowStore(GameState.GAMEEQUIP);
        }
    }
    /// <summary>
    /// 武器界面
    /// </summary>
    public void ShowWeapons()
    {
        // Shows the weapon panel, picks the middle weapon of the current page, and fills its
        // stats, buttons, stars and the thumbnail row.
        GameData.gameState = GameState.GAMESWITCHWEAPONS; //游戏状态
        wpObj.SetActiveRecursively(true);
        shopObj.SetActiveRecursively(false);
        equipedTabObj.SetActiveRecursively(false);
        profile.SetActiveRecursively(false);
        Messenger<bool>.Broadcast("ShowMap", false);
        // Entries 0–5 and 6–7 of leftItemsBtn are shown as opposite groups, depending on whether
        // the panel serves the equipment flow.
        if (bEquipedGun)
        {
            for(int i=0;i< 8;i++)
            {
                if(i< 6)
                {
                    leftItemsBtn[i].SetActiveRecursively(false);
                }
                else
                {
                    leftItemsBtn[i].SetActiveRecursively(true);
                }
            }
        }
        else
        {
            for (int i = 0; i < 8; i++)
            {
                if (i < 6)
                {
                    leftItemsBtn[i].SetActiveRecursively(true);
                }
                else
                {
                    leftItemsBtn[i].SetActiveRecursively(false);
                }
            }
        }
        // The middle slot is one past startPos, wrapped by a single subtraction. This works while
        // startPos + 1 is less than twice the list length. For example, with SHOTGUN (length 2)
        // and startPos 1: 2 − 2 = 0, which selects weapon 5.
        int wpPosIndex = startPos + 1;
        switch (wpType)
        {
            case WPType.ALLWP:

                if (wpPosIndex >= GameData.wpSpriteNames.Length)
                {
                    wpPosIndex -= GameData.wpSpriteNames.Length;
                }
                mainwp.spriteName = GameData.wpSpriteNames[wpPosIndex];
                curSelectWP = wpPosIndex;
                break;
            case WPType.SNIPERWP:
                if (wpPosIndex >= wpSniperIndex.Length)
                {
                    wpPosIndex -= wpSniperIndex.Length;
                }
                mainwp.spriteName = GameData.wpSpriteNames[wpSniperIndex[wpPosIndex]];
                curSelectWP = wpSniperIndex[wpPosIndex];
                break;
            case WPType.RIFLEWP:
                if (wpPosIndex >= wpRifleIndex.Length)
                {
                    wpPosIndex -= wpRifleIndex.Length;
                }
                mainwp.spriteName = GameData.wpSpriteNames[wpRifleIndex[wpPosIndex]];
                curSelectWP = wpRifleIndex[wpPosIndex];
                break;
            case WPType.SHOTGUN:
                if (wpPosIndex >= wpShotgunIndex.Length)
                {
                    wpPosIndex -= wpShotgunIndex.Length;
                }
                mainwp.spriteName = GameData.wpSpriteNames[wpShotgunIndex[wpPosIndex]];
                curSelectWP = wpShotgunIndex[wpPosIndex];
                break;
            case WPType.HeavyMachineGun:
                if (wpPosIndex >= wpHeavyMachineGunIndex.Length)
                {
                    wpPosIndex -= wpHeavyMachineGunIndex.Length;
                }
                mainwp.spriteName = GameData.wpSpriteNames[wpHeavyMachineGunIndex[wpPosIndex]];
                curSelectWP = wpHeavyMachineGunIndex[wpPosIndex];
                break;
            case WPType.HandGun:
                if (wpPosIndex >= wpHandGunIndex.Length)
                {
                    wpPosIndex -= wpHandGunIndex.Length;
                }
                mainwp.spriteName = GameData.wpSpriteNames[wpHandGunIndex[wpPosIndex]];
                curSelectWP = wpHandGunIndex[wpPosIndex];
                break;
            case WPType.MAINGUN:
                if (wpPosIndex >= mainGunIndex.Length)
                {
                    wpPosIndex -= mainGunIndex.Length;
                }
                mainwp.spriteName = GameData.wpSpriteNames[mainGunIndex[wpPosIndex]];
                curSelectWP = mainGunIndex[wpPosIndex];
                break;
            case WPType.SUBGUN:
                if (wpPosIndex >= subGunIndex.Length)
                {
                    wpPosIndex -= subGunIndex.Length;
                }
                mainwp.spriteName = GameData.wpSpriteNames[subGunIndex[wpPosIndex]];
                curSelectWP = subGunIndex[wpPosIndex];
                break;
        }
        // Resizes the main picture so that each weapon sprite keeps the reference pixel-to-world
        // ratio captured in Start.
        Vector3 scale;
        scale.x = mainwp.atlas.GetSprite(mainwp.spriteName).inner.width * sXScale;
        scale.y = mainwp.atlas.GetSprite(mainwp.spriteName).inner.height * sYScale;
        scale.z = mainwp.transform.localScale.z;
        mainwp.transform.localScale = scale;

        dmg.text = "" + GameData.gunsAttackPower[curSelectWP];
        // Fills the bar with the weapon's attack power relative to twice its gunsAttackPowerPre
        // value.
        dmgSlider.sliderValue = GameData.gunsAttackPower[curSelectWP] / (GameData.gunsAttackPowerPre[curSelectWP]*2);
        frate.text = "" + GameData.FRATES[curSelectWP];
        reload.text = "" + GameData.RELOAD[curSelectWP]+"S";
        cip.text = "" + GameData.gunsBulletsClip[curSelectWP];
        clipr.text = "" + GameData.gunsBulletsPerClip[curSelectWP] + GameData.fa;

        unlockCoins.text = "" + GameData.gunsPrice[curSelectWP];

        unlockSoulStone.text = "" + GameData.gunsPriceByST[curSelectWP];
        
        // Bullets are sold in fives, matching BulletBtn's Buy(5, …).
        bulletsCoins.text = "" + GameData.gunsBulletsPrice[curSelectWP]*5;
        // Level 5 shows the max text. Below that, the label shows the next level, for example
        // "upgrade" text followed by 3 at level 2.
        if (GameData.LV[curSelectWP] >= 5)
        {
            upgrade.text = GameData.lvmax;
        }
        else
        {
            upgrade.text = GameData.upgrade + (GameData.LV[curSelectWP] + 1);
        }


        // Unlocked weapons offer bullets, upgrade and equip. If the weapon is already the main or
        // sub gun, the equipped marker replaces the equip button.
        if (GameData.gunBActivate[curSelectWP] )
        {
            buyBulletBtnObj.SetActiveRecursively(true);
            unlockBtnObj.SetActiveRecursively(false);
            unlockBtnObj2.SetActiveRecursively(false);
            unlock2BtnObj.SetActiveRecursively(false);
            upgradeBtnObj.SetActiveRecursively(true);
            equipBtnObj.SetActiveRecursively(true);

            if (GameData.curSelectedMainGun == curSelectWP || GameData.curSelectedSubGun == curSelectWP)
            {
                equipedObj.SetActiveRecursively(true);
                equipBtnObj.SetActiveRecursively(false);
            }
            else
            {
                equipedObj.SetActiveRecursively(false);
                equipBtnObj.SetActiveRecursively(true);
            }
        }
        else
        {
            // Locked weapons show only the unlock buttons.
            buyBulletBtnObj.SetActiveRecursively(false);
            unlock2BtnObj.SetActiveRecursively(true);
            upgradeBtnObj.SetActiveRecursively(false);
            equipBtnObj.SetActiveRecursively(false);
            equipedObj.SetActiveRecursively(false);
      
            unlockBtnObj.SetActiveRecursively(true);
            unlockBtnObj2.SetActiveRecursively(false);

        }

        // Lights the first LV stars. For example, LV 2 lights stars 0–1 and shows unstars 2–4.
        for (int i = 0; i < starsCount; i++)
        {
            if (i < GameData.LV[curSelectWP])
            {
                stars[i].SetActiveRecursively(true);
                unstars[i].SetActiveRecursively(false);
            }
            else
            {
                stars[i].SetActiveRecursively(false);
                unstars[i].SetActiveRecursively(true);
            }
        }

        
        // Slot i shows list position startPos + i, wrapped once like the middle slot.
        for (int i = 0; i <countInPage; i++)
        {
            wpPosIndex = startPos + i;
            switch (wpType)
            {
                case WPType.ALLWP:

                    if (wpPosIndex >= GameData.wpSpriteNames.Length)
                    {
                        wpPosIndex -= GameData.wpSpriteNames.Length;
                    }
                    // Slots past the list length are hidden. For example, SHOTGUN has 2 entries,
                    // so slot 2 is turned off.
                    if (i >= GameData.wpSpriteNames.Length)
                    {
                        wps[i].gameObject.SetActiveRecursively(false);
                    }
                    else
                    {
                        wps[i].spriteName = GameData.wpSpriteNames[wpPosIndex];
                    }
                    break;
                case WPType.SNIPERWP:
                    if (wpPosIndex >= wpSniperIndex.Length)
                    {
                        wpPosIndex -= wpSniperIndex.Length;
                    }
                    if (i >= wpSniperIndex.Length)
                    {
                        wps[i].gameObject.SetActiveRecursively(false);
                    }
                    else
                    {
                        wps[i].spriteName = GameData.wpSpriteNames[wpSniperIndex[wpPosIndex]];
                    }
                    break;
                case WPType.RIFLEWP:
                    if (wpPosIndex >= wpRifleIndex.Length)
                    {
                        wpPosIndex -= wpRifleIndex.Length;
                    }
                    if (i >= wpRifleIndex.Length)
                    {
                        wps[i].gameObject.SetActiveRecursively(false);
                    }
                    else
                    {
                        wps[i].spriteName = GameData.wpSpriteNames[wpRifleIndex[wpPosIndex]];
                    }
                    break;
                case WPType.SHOTGUN:
                    if (wpPosIndex >= wpShotgunIndex.Length)
                    {
                        wpPosIndex -= wpShotgunIndex.Length;
                    }
                    if (i >= wpShotgunIndex.Length)
                    {
                        wps[i].gameObject.SetActiveRecursively(false);
                    }
                    else
                    {
                        wps[i].spriteName = GameData.wpSpriteNames[wpShotgunIndex[wpPosIndex]];
                    }
                    break;
                case WPType.HeavyMachineGun:
                    if (wpPosIndex >= wpHeavyMachineGunIndex.Length)
                    {
                        wpPosIndex -= wpHeavyMachineGunIndex.Length;
                    }
                    if (i >= wpHeavyMachineGunIndex.Length)
                    {
                        wps[i].gameObject.SetActiveRecursively(false);
                    }
                    else
                    {
                        wps[i].spriteName = GameData.wpSpriteNames[wpHeavyMachineGunIndex[wpPosIndex]];
                    }
                    break;
                case WPType.HandGun:
                    if (wpPosIndex >= wpHandGunIndex.Length)
                    {
                        wpPosIndex -= wpHandGunIndex.Length;
                    }
                    if (i >= wpHandGunIndex.Length)
                    {
                        wps[i].gameObject.SetActiveRecursively(false);
                    }
                    else
                    {
                        wps[i].spriteName = GameData.wpSpriteNames[wpHandGunIndex[wpPosIndex]];
                    }
                    break;
                case WPType.MAINGUN:
                    if (wpPosIndex >= mainGunIndex.Length)
                    {
                        wpPosIndex -= mainGunIndex.Length;
                    }
                    if (i >= mainGunIndex.Length)
                    {
                        wps[i].gameObject.SetActiveRecursively(false);
                    }
                    else
                    {
                        wps[i].spriteName = GameData.wpSpriteNames[mainGunIndex[wpPosIndex]];
                    }
                    break;
                case WPType.SUBGUN:
                    if (wpPosIndex >= subGunIndex.Length)
                    {
                        wpPosIndex -= subGunIndex.Length;
                    }
                    if (i >= subGunIndex.Length)
                    {
                        wps[i].gameObject.SetActiveRecursively(false);
                    }
                    else
                    {
                        wps[i].spriteName = GameData.wpSpriteNames[subGunIndex[wpPosIndex]];
                    }
                    break;
            }
            // Thumbnails are scaled only when the atlas has a sprite by that name; otherwise the
            // slot keeps its previous scale.
            UIAtlas.Sprite spr = mainwp.atlas.GetSprite(wps[i].spriteName);
            if (spr != null)
            {
                scale.x = spr.inner.width *sXScale2;
                scale.y = spr.inner.height * sYScale2;
                scale.z = wps[i].transform.localScale.z;
                wps[i].transform.localScale = scale;
            }
            

        }
        // The name comes from the selected weapon index, not from the list position.
        gunName.text ="" + GameData.guns[curSelectWP];
    }
    /// <summary>
    /// 商城
    /// </summary>
    /// <param name="btnname"></param>
    public void ResponseShopBtn(string btnname)
    {
        // item1 and item2 switch between the suite and bank sub-panels without changing the game
        // state.
        if("item1".Equals(btnname))
        {
            suite.SetActiveRecursively(true);
            bank.SetActiveRecursively(false);
        }
        else if("item2".Equals(btnname))
        {
            suite.SetActiveRecursively(false);
            bank.SetActiveRecursively(true);
        }
        else if ("FreeCoins".Equals(btnname))
        {
            // Opens the ad offer view.
            TapjoyAds.tapJoyAds.ShowOffer();
        }
        else if ("CBuyBtn1".Equals(btnname))
        {
            // The PAYITEM value is passed by its enum name as a string.
            U3dCallAndroid.openPay("" + PAYITEM.c3w);
        }
        else if ("CBuyBtn2".Equals(btnname))
        {
            U3dCallAndroid.openPay("" + PAYITEM.c63w);
        }
        else if ("CBuyBtn3".Equals(btnname))
        {
            U3dCallAndroid.openPay("" + PAYITEM.c130w);
        }
        else if ("CBuyBtn4".Equals(btnname))
        {
            U3dCallAndroid.openPay("" + PAYITEM.c335w);
        }
        else if ("CBuyBtn5".Equals(btnname))
        {
            U3dCallAndroid.openPay("" + PAYITEM.c530w);
        }
        else if ("CBuyBtn6".Equals(btnname))
        {
            U3dCallAndroid.openPay("" + PAYITEM.c690w);
        }
        else if ("suite1BuyBtn".Equals(btnname))
        {
            // Each suite charges its GameData.suitePrice entry with a pack size of 1. Suites 1–3
            // add 5 grenades and 2 each of armor and gloves to variants 2, 1 and 0 respectively,
            // plus 2 decoys and 5 medical kits.
            int r = GameData.Buy(1, GameData.suitePrice[0]);
            if (r > 0)
            {
                GameData.savePropCount((int)PropsClassify.Grenade, 2, GameData.GrenadeCP[0, 2]+5, true);
                GameData.savePropCount((int)PropsClassify.Armor, 2, GameData.ArmorCP[0, 2]+2, true);
                GameData.savePropCount((int)PropsClassify.Gloves, 2, GameData.GlovesCP[0, 2] +2, true);
                GameData.savePropCount((int)PropsClassify.Decoy, 0, GameData.DecoyCP[0, 0] +2, true);
                GameData.savePropCount((int)PropsClassify.Medical, 0, GameData.MedicalCP[0, 0] +5, true);
                updateStoreData();
            }
        }
        else if ("suite2BuyBtn".Equals(btnname))
        {
            int r = GameData.Buy(1, GameData.suitePrice[1]);
            if (r > 0)
            {
                GameData.savePropCount((int)PropsClassify.Grenade, 1, GameData.GrenadeCP[0, 1] + 5, true);
                GameData.savePropCount((int)PropsClassify.Armor, 1, GameData.ArmorCP[0, 1] + 2, true);
                GameData.savePropCount((int)PropsClassify.Gloves, 1, GameData.GlovesCP[0, 1] + 2, true);
                GameData.savePropCount((int)PropsClassify.Decoy, 0, GameData.DecoyCP[0, 0] + 2, true);
                GameData.savePropCount((int)PropsClassify.Medical, 0, GameData.MedicalCP[0, 0] + 5, true);
                updateStoreData();
            }
        }
        else if ("suite3BuyBtn".Equals(btnname))
        {
            int r = GameData.Buy(1, GameData.suitePrice[2]);
            if (r > 0)
            {
                GameData.savePropCount((int)PropsClassify.Grenade, 0, GameData.GrenadeCP[0, 0] + 5, true);
                GameData.savePropCount((int)PropsClassify.Armor, 0, GameData.ArmorCP[0, 0] + 2, true);
                GameData.savePropCount((int)PropsClassify.Gloves, 0, GameData.GlovesCP[0, 0] + 2, true);
                GameData.savePropCount((int)PropsClassify.Decoy, 0, GameData.DecoyCP[0, 0] + 2, true);
                GameData.savePropCount((int)PropsClassify.Medical, 0, GameData.MedicalCP[0, 0] + 5, true);
                updateStoreData();
            }
        }
        else if ("suite4BuyBtn".Equals(btnname))
        {
            int r = GameData.Buy(1, GameData.suitePrice[3]);
            if (r > 0)
            {
                // Suites 4–6 follow the same variant order as suites 1–3 but give double or more:
                // 10 grenades, 5 armor, 5 gloves, 5 decoys and 10 medical kits.
                GameData.savePropCount((int)PropsClassify.Grenade, 2, GameData.GrenadeCP[0, 2] + 10, true);
                GameData.savePropCount((int)PropsClassify.Armor, 2, GameData.ArmorCP[0, 2] + 5, true);
                GameData.savePropCount((int)PropsClassify.Gloves, 2, GameData.GlovesCP[0, 2] + 5, true);
                GameData.savePropCount((int)PropsClassify.Decoy, 0, GameData.DecoyCP[0, 0] + 5, true);
                GameData.savePropCount((int)PropsClassify.Medical, 0, GameData.MedicalCP[0, 0] + 10, true);
                updateStoreData();
            }
        }
        else if ("suite5BuyBtn".Equals(btnname))
        {
            int r = GameData.Buy(1, GameData.suitePrice[4]);
            if (r > 0)
            {
                GameData.savePropCount((int)PropsClassify.Grenade, 1, GameData.GrenadeCP[0, 1] + 10, true);
                GameData.savePropCount((int)PropsClassify.Armor, 1, GameData.ArmorCP[0, 1] + 5, true);
                GameData.savePropCount((int)PropsClassify.Gloves, 1, GameData.GlovesCP[0, 1] + 5, true);
                GameData.savePropCount((int)PropsClassify.Decoy, 0, GameData.DecoyCP[0, 0] + 5, true);
                GameData.savePropCount((int)PropsClassify.Medical, 0, GameData.MedicalCP[0, 0] + 10, true);
                updateStoreData();
            }
        }
        else if ("suite6BuyBtn".Equals(btnname))
        {
            int r = GameData.Buy(1, GameData.suitePrice[5]);
            if (r > 0)
            {
                GameData.savePropCount((int)PropsClassify.Grenade, 0, GameData.GrenadeCP[0, 0] + 10, true);
                GameData.savePropCount((int)PropsClassify.Armor, 0, GameData.ArmorCP[0, 0] + 5, true);
                GameData.savePropCount((int)PropsClassify.Gloves, 0, GameData.GlovesCP[0, 0] + 5, true);
                GameData.savePropCount((int)PropsClassify.Decoy, 0, GameData.DecoyCP[0, 0] + 5, true);
                GameData.savePropCount((int)PropsClassify.Medical, 0, GameData.MedicalCP[0, 0] + 10, true);
                updateStoreData();
            }
        }
    }


    /// <summary>
    /// 解锁武器成功刷新界面
    /// </summary>
    public void UnlockGunSuccess()
    {
        // Membership in mainGunIndex decides whether the unlocked weapon becomes the saved main
        // gun (also copied to curSelectedGun) or the saved sub gun. Unlocking therefore equips the
        // weapon at once.
        bool isMainGun = false;
        foreach (int i in mainGunIndex)
        {
            if (curSelectWP == i)
            {
                isMainGun = true;
            }
        }
        if (isMainGun)
        {
            GameData.saveCurSelectedMainGun(curSelectWP);
            GameData.curSelectedGun = curSelectWP;
        }
        else
        {
            GameData.saveCurSelectedSubGun(curSelectWP);
        }

        // Marks the weapon as owned, so the next ShowWeapons draws the unlocked button set.
        GameData.saveGunBActivate(curSelectWP, true);

        buyBulletBtnObj.SetActiveRecursively(true);
        unlockBtnObj.SetActiveRecursively(false);
        unlockBtnObj2.SetActiveRecursively(false);
        unlock2BtnObj.SetActiveRecursively(false);
        upgradeBtnObj.SetActiveRecursively(true);
        equipBtnObj.SetActiveRecursively(true);

        updateStoreData();
        // Ends with the equipped marker visible and the equip button hidden, since the weapon was
        // equipped above.
        equipBtnObj.SetActiveRecursively(false);
        equipedObj.SetActiveRecursively(true);
    }

    /// <summary>
    ///  武器面板按钮
    /// </summary>
    /// <param name="btnname"></param>
    public void ResponseWeapponsBtn(string btnname)
    {
        // itemAllCount must match the active list before paging, since the wrap points below
        // depend on it.
        switch (wpType)
        {
            case WPType.ALLWP:
                itemAllCount = GameData.wpSpriteNames.Length;
                break;
            case WPType.SNIPERWP:
                itemAllCount = wpSniperIndex.Length;
                break;
            case WPType.RIFLEWP:
                itemAllCount = wpRifleIndex.Length;
                break;
            case WPType.SHOTGUN:
                itemAllCount = wpShotgunIndex.Length;
                break;
            case WPType.HeavyMachineGun:
                itemAllCount = wpHeavyMachineGunIndex.Length;
                break;
            case WPType.HandGun:
                itemAllCount = wpHandGunIndex.Length;
                break;
            case WPType.MAINGUN:
                itemAllCount = mainGunIndex.Length;
                break;
            case WPType.SUBGUN:
                itemAllCount = subGunIndex.Length;
                break;
        }
        if ("nextBtn".Equals(btnname))
        {
            // Moves forward until startPos equals the list length, then the next press restarts at
            // 1. For SHOTGUN (length 2) the sequence is 0 → 1 → 2 → 1. At startPos 2, ShowWeapons
            // wraps the middle slot 3 back to position 1.
            if (startPos < itemAllCount)
            {
                startPos++;
            }
            else
            {
                startPos = 1;
            }
            ShowWeapons();
        }
        else if ("preBtn".Equals(btnname))
        {
            // Moves back to 0, then wraps to the last position, itemAllCount - 1.
            if (startPos > 0)
            {
                startPos--;
            }
            else
            {
                startPos = itemAllCount-1;
            }

            ShowWeapons();
        }
        else if ("gunbg1".Equals(btnname))
        {
            // The left thumbnail pages backwards exactly like preBtn.
            if (startPos > 0)
            {
                startPos--;
            }
            else
            {
                startPos = itemAllCount-1;
            }
            ShowWeapons();
        }
        else if ("gunbg3".Equals(btnname))
        {
            // The right thumbnail pages forwards exactly like nextBtn.
            if (startPos < itemAllCount)
            {
                startPos ++;
            }
            else
            {
                startPos = 1;
            }
            ShowWeapons();
        }
        else if ("Item1Btn".Equals(btnname))
        {
            // Each category tab restarts at the first page of its list.
            startPos = 0;
            wpType = WPType.ALLWP;
            ShowWeapons();
        }
        else if ("Item2Btn".Equals(btnname))
        {
            startPos = 0;
            wpType = WPType.SNIPERWP;
            ShowWeapons();
        }
        else if ("Item3Btn".Equals(btnname))
        {
            startPos = 0;
            wpType = WPType.RIFLEWP;
            ShowWeapons();
        }
        else if ("Item4Btn".Equals(btnname))
        {
            startPos = 0;
            wpType = WPType.SHOTGUN;
            ShowWeapons();
        }
        else if ("Item5Btn".Equals(btnname))
        {
            startPos = 0;
            wpType = WPType.HeavyMachineGun;
            ShowWeapons();
        }
        else if ("Item6Btn".Equals(btnname))
        {
            startPos = 0;
            wpType = WPType.HandGun;
            ShowWeapons();
        }
        else if ("Item1BtnMainGun".Equals(btnname))
        {
            startPos = 0;
            wpType = WPType.MAINGUN;
            ShowWeapons();
        }
        else if ("Item2BtnSubGun".Equals(btnname))
        {
            startPos = 0;
            wpType = WPType.SUBGUN;
            ShowWeapons();
        }
        else if ("EquipBtn".Equals(btnname))
        {
            // Uses the same main-or-sub rule as UnlockGunSuccess.
            bool isMainGun = false;
            foreach (int i in mainGunIndex)
            {
                if (curSelectWP == i)
                {
                    isMainGun = true;
                }
            }
            if (isMainGun)
            {
                GameData.saveCurSelectedMainGun(curSelectWP);
                GameData.curSelectedGun = curSelectWP;
            }
            else
            {
                GameData.saveCurSelectedSubGun(curSelectWP);
            }

            equipBtnObj.SetActiveRecursively(false);
            equipedObj.SetActiveRecursively(true);
            // In the equipment flow, equipping ends the detour. It returns to the recommend screen
            // or to the recorded state, and then clears the flag.
            if (bEquipedGun)
            {
                if (preGameState == GameState.GAMERECOMMAND)
                {
                    storesObj.SetActiveRecursively(false);
                    Messenger.Broadcast("ShowRecommend");
                }
                else
                {
                    ShowStore(preGameState);
                }
                bEquipedGun = false;
            }
        }
        else if ("UnlockBtn".Equals(btnname))
        {
            // Coin unlock priced from gunsPrice. UnlockGunSuccess runs only on a positive result.
            int r = GameData.Buy(1, GameData.gunsPrice[curSelectWP]);
            if (r > 0)
            {
                UnlockGunSuccess();
            }
        }
        else if("UnlockBtn2".Equals(btnname))
        {
            // Alternative unlock priced from gunsPriceByST, the value shown in unlockSoulStone,
            // and paid through BuyByST.
            int r = GameData.BuyByST(1, GameData.gunsPriceByST[curSelectWP]);
            if (r > 0)
            {
                UnlockGunSuccess();
            }
        }
        else if ("BulletBtn".Equals(btnname))
        {
            // Adds the nonzero Buy result to gunsBulletsClip and updates that label directly,
            // without redrawing the whole panel.
            int r = GameData.Buy(5, GameData.gunsBulletsPrice[curSelectWP]);
            if (r != 0)
            {
                GameData.saveGunBulletsClip(curSelectWP, GameData.gunsBulletsClip[curSelectWP] + r);
                cip.text = "" + GameData.gunsBulletsClip[curSelectWP];
                updateStoreData();
            }
        }
        else if ("LvUpGradeBtn".Equals(btnname))
        {
            // Below level 5 the upgrade is handed off through ShowCompose with the GameData weapon
            // index.
            if (GameData.LV[curSelectWP] < 5)
            {
                Messenger<int>.Broadcast("ShowCompose", curSelectWP);
            }
        }
    }



    /// <summary>
    /// 菜单按钮事件
    /// </summary>
    /// <param name="btnname"></param>
    public void ResponseStoreBtn(string btnname)
    {
        // Handles menu-wide buttons, then forwards the same name to the current panel's handler. A
        // press that switches panels is forwarded to the new panel, where names such as ShopBtn
        // match nothing.
        if ("AddCoinsBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMESHOP);
        }
        else if ("JBBtn".Equals(btnname))
        {
            // Takes the highest of the first five entries of mapLv, mapCLv and mapMLv. For
            // example, maxima of 3, 7 and 5 pass 7.
            int score = GameData.mapLv[0] > GameData.mapLv[1] ? GameData.mapLv[0] : GameData.mapLv[1];
            score = score > GameData.mapLv[2] ? score : GameData.mapLv[2];
            score = score > GameData.mapLv[3] ? score : GameData.mapLv[3];
            score = score > GameData.mapLv[4] ? score : GameData.mapLv[4];

            score = score > GameData.mapCLv[0] ? score : GameData.mapCLv[0];
            score = score > GameData.mapCLv[1] ? score : GameData.mapCLv[1];
            score = score > GameData.mapCLv[2] ? score : GameData.mapCLv[2];
            score = score > GameData.mapCLv[3] ? score : GameData.mapCLv[3];
            score = score > GameData.mapCLv[4] ? score : GameData.mapCLv[4];

            score = score > GameData.mapMLv[0] ? score : GameData.mapMLv[0];
            score = score > GameData.mapMLv[1] ? score : GameData.mapMLv[1];
            score = score > GameData.mapMLv[2] ? score : GameData.mapMLv[2];
            score = score > GameData.mapMLv[3] ? score : GameData.mapMLv[3];
            score = score > GameData.mapMLv[4] ? score : GameData.mapMLv[4];
            U3dCallAndroid.ShowAchievementsRequested(score);
        }
        else if ("PlayBtn".Equals(btnname))
        {
            // Leaving to play ends the equipment flow and saves the chosen props.
            bEquipedGun = false;
            storesObj.SetActiveRecursively(false);
            Messenger<bool>.Broadcast("ShowMap", false);
            Messenger.Broadcast("ShowZombieLevel");
            GameData.saveSelectedProp();
        }
        else if ("EuipedBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMEEQUIP);
        }
        else if ("MapBtn".Equals(btnname))
        {
            // Hides the sub-panels without changing GameData.gameState, so later presses still go
            // to the previous panel's handler.
            wpObj.SetActiveRecursively(false);
            equipedTabObj.SetActiveRecursively(false);  
            shopObj.SetActiveRecursively(false);
            profile.SetActiveRecursively(false);
            Messenger<bool>.Broadcast("ShowMap", true);
        }
        else if ("ShopBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMESHOP);
        }
        else if ("WPBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMESWITCHWEAPONS);
        }
        else if ("ProfileBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMEPROFILE);
        }
        else if ("SettingBtn".Equals(btnname))
        {
            Messenger.Broadcast("ShowSetting");
			Debug.Log("SettingBtn");
        }
        else if ("ModeBtn".Equals(btnname))
        {
            Messenger.Broadcast("ShowMode");
        }
        else if ("LuckySpinnerBtn".Equals(btnname))
        {
            // AddSTBtn below does the same as this button.
            storesObj.SetActiveRecursively(false);
            Messenger.Broadcast("ShowLuckySpinner");         
        }
        else if ("AddSTBtn".Equals(btnname))
        {
            storesObj.SetActiveRecursively(false);
            Messenger.Broadcast("ShowLuckySpinner");
        }
        else if ("BackBtn".Equals(btnname) || Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log(bEquipedGun);
            Debug.Log(preGameState);
            // In the equipment flow, an entry from the recommend screen returns there. Any other
            // back press goes to ShowFirst.
            if (bEquipedGun)
            {
                if(preGameState == GameState.GAMERECOMMAND)
                {
                    storesObj.SetActiveRecursively(false);
                    bEquipedGun = false;
                    Messenger.Broadcast("ShowRecommend");
                    return;
                }
            }
            bEquipedGun = false;
            storesObj.SetActiveRecursively(false);
            Messenger.Broadcast("ShowFirst");
            Messenger<bool>.Broadcast("ShowMap", false);
        }
        else if ("CjBtn".Equals(btnname))
        {
            // Same maximum as JBBtn but over mapLv only.
            int score = GameData.mapLv[0] > GameData.mapLv[1] ? GameData.mapLv[0] : GameData.mapLv[1];
            score = score > GameData.mapLv[2] ? score : GameData.mapLv[2];
            score = score > GameData.mapLv[3] ? score : GameData.mapLv[3];
            score = score > GameData.mapLv[4] ? score : GameData.mapLv[4];
            U3dCallAndroid.ShowAchievementsRequested(score);
        }
        else if ("ShareBtn".Equals(btnname))
        {
            U3dCallAndroid.ShareOther();
        }
        else if ("SniperBtn".Equals(btnname))
        {
            U3dCallAndroid.OpenDownload("com.sniper.spgw");
        }

        // Item and Buy names repeat across panels, so the current state is what decides which
        // handler interprets them.
        switch (GameData.gameState)
        {
            case GameState.GAMESHOP:
                ResponseShopBtn(btnname);
                break;
            case GameState.GAMESWITCHWEAPONS:	//武器面板
                ResponseWeapponsBtn(btnname);
                break;
            case GameState.GAMEEQUIP:
                ResponseEquipedBtn(btnname);
                break;
            case GameState.GAMEPROFILE:
                ResponseProfileBtn(btnname);
                break;
        }

    }

    /// <summary>
    /// Converts coins into defense power one for one. For an input of 100, coins drop by 100 and
    /// defense rises by 100.
    /// </summary>
    public void ResponseProfileBtn(string btnname)
    {
        if("AddDefenseBtn".Equals(btnname))
        {
            try
            {
                GameData.CheckCoins();
                // int.Parse throws on non-numeric or out-of-range text. The catch below turns that
                // into the enterNumbers message.
                int inputinum = int.Parse(defenseInput.label.text);

                // Zero or negative amounts are refused before any coins are checked.
                if (inputinum <= 0)
                {
                    Messenger<string>.Broadcast("showMsg", GameData.greaterZero);
                    return;
                }
                int Price = inputinum;
                if (Price > GameData.coinCount)
                {
                    Messenger<string>.Broadcast("showMsg", GameData.noCoins.Replace("$", "" + Price));
                }
                else
                {
                    GameData.saveCoinCount(GameData.coinCount - Price);
                    GameData.saveDefensePower(GameData.defensePower + inputinum);
                    string showmsg = GameData.buySuccess3;
                    showmsg = showmsg.Replace("$", "" + Price);
                    Messenger<string>.Broadcast("showMsg", showmsg);
                    defense.text = "" + GameData.defensePower;
                    // Goes through this component's own ShowStore listener, so the profile texts,
                    // including the defense formula, are rebuilt with the new defense value.
                    Messenger<GameState>.Broadcast("ShowStore", GameState.GAMEPROFILE);
                    updateStoreData();
                }
            }
            catch (Exception)
            {
                Messenger<string>.Broadcast("showMsg", GameData.enterNumbers);
            }


        }
    }
}
