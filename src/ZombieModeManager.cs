/*
 * Runs the zombie waves of a level and tracks their markers on the in-game map. The CreateZombie
 * message resets the shared static counters, sizes the level from the selected level and starts
 * the first wave. CreateZombieEx chooses the next wave's size and schedules CreateZombieDelay four
 * seconds later, which spawns the zombies at the map's spawn point. When GameData.bRadar is set,
 * each zombie and its map marker are stored at the same index in objList and toMapList, which
 * LateUpdate walks to move or hide the markers.
 */
using System;
using UnityEngine;
using System.Collections;

public class ZombieModeManager : MonoBehaviour
{
    public static string ZombieTag = "Zombie";
    public static string ZombieDeathTag = "ZombieDeath";
    //正在战斗的玩家数量
    public static int hasFightingPlayerCount;
    public GameObject zombie1;
    int zombie1Count = 0;
    public GameObject zombie2;
    int zombie2Count = 0;
    public GameObject boss;
    int bossCount = 0;
    //当前波
    public static int curWave = 0;
    int countPerWave = 0;
    //需要杀死
    public static int needKillCount = 0;
    //杀死僵尸数[也用于统计僵尸刷新]
    public static int killedCount = 0;
    //爆头的僵尸数
    public static int headshots = 0;
    public static float playTime;
    public static int totalRewardCoins = 0;
    GameObject bothPos;//左右出生点 
    ArrayList objList;
    ArrayList toMapList;
    public Transform playGui;
    public Transform zombieMapPoint;
    public Transform destroyEffect;
    public Transform bothEffect;
    //水晶血量
    public static float crystalBlood;
    public static float fullCrystalBlood;
    public static float crystalDefense;

    void Start()
    {
        Messenger.AddListener("CreateZombie", CreateZombie);
        Messenger.AddListener("CreateZombieEx", CreateZombieEx);
        objList = new ArrayList();
        toMapList = new ArrayList();
    }

    float showMapTime = 0.0f;
    /// <summary>
    /// Converts a zombie's world x and z into a marker position. The map width and height come from
    /// row curMap-1 of GameData.mapWH, and the offset from the map centre is scaled by
    /// PlayLineFire.xDistance and yDistance, then subtracted from PlayLineFire.mapRBPos. For
    /// example, with a width of 100 and a zombie at x 30, the centre x is 50, the offset is 20, and
    /// the marker x is mapRBPos.x minus 0.2 times xDistance.
    /// </summary>
    private void ShowZombieToMap(Transform zombieTran, Transform zombieTranMap)
    {
        Vector2 mapWH;
        mapWH.x = GameData.mapWH[GameData.curMap - 1, 0];
        mapWH.y = GameData.mapWH[GameData.curMap - 1, 1];
        Vector2 midPoint;
        midPoint.x = GameData.mapWH[GameData.curMap - 1, 0] * 0.5f;
        midPoint.y = -GameData.mapWH[GameData.curMap - 1, 1] * 0.5f + GameData.mapWH[GameData.curMap - 1, 3];
        Vector2 curDistance;
        curDistance.x = midPoint.x - zombieTran.position.x;
        //z坐标达到摄像机位置后开始变小，20为摄像机z
        //又因为z为-坐标代表方向，所以z的世界坐标越接近地图时值反而越来越小，40为摄像机z坐标*2
        //所以用zombieTran.position.z - midPoint.y：
        //z接近地图中心时会变大，远离会变小
        curDistance.y = zombieTran.position.z - midPoint.y;


        Vector2 scaleDistance;
        scaleDistance.x = curDistance.x / GameData.mapWH[GameData.curMap - 1, 0] * PlayLineFire.xDistance;
        scaleDistance.y = curDistance.y / GameData.mapWH[GameData.curMap - 1, 1] * PlayLineFire.yDistance;

        Vector3 mapPos;

        mapPos.x = PlayLineFire.mapRBPos.x - scaleDistance.x;
        mapPos.y = PlayLineFire.mapRBPos.y - scaleDistance.y;
        mapPos.z = 2.109206f;

        zombieTranMap.localPosition = mapPos;

        Vector3 mapScale;
        mapScale.z = 1;
        mapScale.x = 3.5f;
        mapScale.y = 5.45f;

        zombieTranMap.localScale = mapScale;
    }

    void LateUpdate()
    {
        // Markers are refreshed at most once every 0.1 seconds instead of every frame.
        if (Time.time - showMapTime <= 0.1f)
            return;

        showMapTime = Time.time;
        for (int i = 0; i < objList.Count; i++)
        {
            GameObject obj = (GameObject)objList[i];
            if (obj)
            {
                ZombieAnim zombieAnim = obj.GetComponent<ZombieAnim>();
                // A zombie flagged as dead has its marker hidden and is not repositioned.
                if (zombieAnim.bDeath)
                {
                    ((Transform)toMapList[i]).gameObject.SetActiveRecursively(false);
                    continue;
                }
            }

            Transform zombieTranMap = (Transform)toMapList[i];
            if (obj && zombieTranMap)
            {
                ShowZombieToMap(obj.transform, zombieTranMap);
            }
        }
    }

    public void CreateZombie()
    {
        playTime = Time.time;
        GameData.shoothited = GameData.shootCount = 0;
        zombie1Count = 0;
        zombie2Count = 0;
        bossCount = 0;
        headshots = 0;
        killedCount = 0;

        // needKillCount cycles from 1 to 30 with the level: level 0 gives 1, level 29 gives 30
        // through the zero case, and level 30 gives 1 again.
        needKillCount = ZombieLevelC.curSelectLevel + 1;
        needKillCount %= 30;
        if (needKillCount == 0)
            needKillCount = 30;

        //水晶血量
        crystalBlood = fullCrystalBlood = 100f;
        crystalDefense = GameData.defensePowerxs * 0.3f;

        int lev = ZombieLevelC.curSelectLevel;
        // temp grows with the square of the level, and crystalDefense is raised so that
        // crystalDefense times temp is at least 2; at level 0 temp is 10, so the defence is never
        // below 0.2.
        float temp = 2.5f * (lev * lev * 2.25f + 4f);

        if (crystalDefense * temp <= 2f)
        {
            crystalDefense = 2f / temp;
        }

        //一个room产生的boss
        bossCount = (int)(needKillCount * 0.1f);
        if (bossCount <= 0)
            bossCount = 1;
        //一个room产生的zombie2
        zombie2Count = (int)(needKillCount * 0.2f);
        //一个room产生的zombie1
        zombie1Count = needKillCount - bossCount - zombie2Count;

        curWave = 0;
        totalRewardCoins = 0;

        GameData.ClearEffect();

        // Needs objects tagged DestroyObjPos and BothPos followed by the current map number;
        // FindGameObjectWithTag returns null when none exists, and the transform access would then
        // throw.
        GameObject obj = GameObject.FindGameObjectWithTag("DestroyObjPos" + GameData.curMap);
        Instantiate(destroyEffect, obj.transform.position, obj.transform.rotation);

        GameObject obj1 = GameObject.FindGameObjectWithTag("BothPos" + GameData.curMap);
        Instantiate(bothEffect, obj1.transform.position, obj1.transform.rotation);

        CreateZombieEx();
    }

    public void CreateZombieEx()
    {
        //一波僵尸数
        countPerWave = UnityEngine.Random.Range(1, 4);

        //剩余youzombie1
        //剩余youzombie2
        //剩余有Boss
        if (killedCount + countPerWave > (zombie1Count + zombie2Count))
        {
            // Once a wave would reach the bosses it shrinks to one zombie, and to two while
            // zombie2 remain. With 9 zombie1, 2 zombie2 and 9 kills, a roll of 3 gives 12, which
            // is over 11, so one zombie comes next.
            countPerWave = 1;
        }
        else if (killedCount + countPerWave > zombie1Count)
        {
            countPerWave = 2;
        }
        curWave++;
        Messenger<string>.Broadcast("ShowRounds", "" + curWave);

        // Old markers are destroyed and both lists are emptied together, so their indices stay
        // matched for the next wave.
        foreach (Transform tran in toMapList)
            GameObject.Destroy(tran.gameObject);
        toMapList.Clear();
        objList.Clear();

        Invoke("CreateZombieDelay", 4f);
    }

    private void CreateZombieDelay()
    {
        // Spawning is abandoned if the game has left gameplay or pause during the four-second
        // delay.
        if (GameData.gameState != GameState.GAMEPLAY && GameData.gameState != GameState.GAMEPAUSE)
            return;

        //大于总数 总数小于当前波
        int tempCount = needKillCount - killedCount;
        int tempCreateCount;
        if (countPerWave > tempCount)
            tempCreateCount = tempCount;
        else
            tempCreateCount = countPerWave;

        GameData.ClearAll();

        bothPos = GameObject.FindGameObjectWithTag("BothPos" + GameData.curMap);
        for (int i = 0; i < tempCreateCount; i++)
        {
            // count is this zombie's 1-based position among all the level's kills and chooses its
            // type. Positions up to zombie1Count are zombie1, the next zombie2Count are zombie2,
            // and the rest are bosses.
            int count = killedCount + i + 1;
            if (count <= zombie1Count)
            {
                if (GameData.bRadar)
                {
                    objList.Add(Instantiate(zombie1, bothPos.transform.position, Quaternion.identity));
                    Transform tran = (Transform)Instantiate(zombieMapPoint);
                    tran.parent = playGui;
                    toMapList.Add(tran);
                }
                else
                    Instantiate(zombie1, bothPos.transform.position, Quaternion.identity);
            }
            else if (count <= (zombie2Count + zombie1Count))
            {
                if (GameData.bRadar)
                {
                    objList.Add(Instantiate(zombie2, bothPos.transform.position, Quaternion.identity));
                    Transform tran = (Transform)Instantiate(zombieMapPoint);
                    tran.parent = playGui;
                    toMapList.Add(tran);
                }
                else
                    Instantiate(zombie2, bothPos.transform.position, Quaternion.identity);
            }
            else
            {
                if (GameData.bRadar)
                {
                    objList.Add(Instantiate(boss, bothPos.transform.position, Quaternion.identity));
                    Transform tran = (Transform)Instantiate(zombieMapPoint);
                    tran.parent = playGui;
                    toMapList.Add(tran);
                }
                else
                    Instantiate(boss, bothPos.transform.position, Quaternion.identity);
            }
        }
    }
}
