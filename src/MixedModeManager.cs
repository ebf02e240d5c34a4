/*
 * Spawns waves of gangsters and zombies for the mixed and competitive modes. With radar on, it
 * also moves a GUI map marker for each spawned enemy. CreateGangstersOnMixedMode sets the kill
 * quota and the split between types, then starts the first wave. Each wave clears the markers,
 * announces its number and, 4 s later, spawns one or two enemies at different spawn points.
 * GangsterCS asks for the next wave by message once the last living gangster dies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MixedModeManager : MonoBehaviour {

	/// <summary>
	/// Registers the wave messages and creates the lists that every wave clears and fills.
	/// </summary>
	void Start() {
		Messenger.AddListener("CreateGangstersOnMixedMode", CreateGangstersOnMixedMode);	
		Messenger.AddListener("CreateGangstersExOnMixedMode", CreateGangstersOnMixedModeEx);	
		
		objList = new ArrayList();
		toMapList = new ArrayList();
	}
	
	public static string ZombieTag = "Zombie";
	public static string ZombieDeathTag = "ZombieDeath";
	/// <summary>
	/// Measures the enemy's offset in world x and z from a reference corner, then scales it by the
	/// GUI map size over the world size in mapWH and places it relative to mapRBPos. With world
	/// width 100, xDistance 2 and world x = 0: offset 50, map offset 1, marker x = mapRBPos.x - 1.
	/// </summary>
	void ShowZombieToMap(Transform zombieTran, Transform zombieTranMap) {
		Vector2 mapLTPos = new Vector2();
		mapLTPos.x = GameData.mapWH[GameData.curMap-1, 0];
		mapLTPos.y = GameData.mapWH[GameData.curMap-1, 1];
		mapLTPos.x = GameData.mapWH[GameData.curMap-1, 0]*0.5f;
		mapLTPos.y = -GameData.mapWH[GameData.curMap-1, 1]*0.5f +  GameData.mapWH[GameData.curMap-1, 3];
		
		Vector2 imaginPos = new Vector2();
		imaginPos.x = mapLTPos.x - zombieTran.position.x;
		imaginPos.y = zombieTran.position.z - mapLTPos.y;
		
		Vector2 zombieMapPos = new Vector2();
		zombieMapPos.x = imaginPos.x/GameData.mapWH[GameData.curMap-1, 0]*PlayLineFire.xDistance;
		zombieMapPos.y = imaginPos.y/GameData.mapWH[GameData.curMap-1, 1]*PlayLineFire.yDistance;
		
		Vector3 showObjPos = new Vector3();
		showObjPos.x = PlayLineFire.mapRBPos.x - zombieMapPos.x;
		showObjPos.y = PlayLineFire.mapRBPos.y - zombieMapPos.y;
		showObjPos.z = 2.109206f;
		
		zombieTranMap.localPosition = showObjPos;
		zombieTranMap.localScale = new Vector3(3.5f, 5.45f, 1);
	}
	
	float showMapTime = 0;
	/// <summary>
	/// Runs about ten times a second. It hides the markers of dead enemies and moves the rest.
	/// </summary>
	void LateUpdate() {
		if (Time.time-showMapTime <= 0.1f) {
			return;
		}
		showMapTime = Time.time;
		for (int i=0; i<objList.Count; i++) {
			GameObject go = (GameObject)objList[i];
			// Entries for destroyed enemies test false here, and their markers are left where they
			// are.
			if (go) {
				ZombieAnim za = go.GetComponent<ZombieAnim>();
				if (null == za) {
					GangsterAnimNew ga = go.GetComponent<GangsterAnimNew>();
					if (ga && ga.bDeath) {
						((Transform)toMapList[i]).gameObject.SetActiveRecursively(false);
						continue;
					}
				} else {
					if (za.bDeath) {
						((Transform)toMapList[i]).gameObject.SetActiveRecursively(false);
						continue;
					}
				}
			}
			
			Transform zombieTranMap = (Transform)toMapList[i];
			if (go && zombieTranMap) {
				ShowZombieToMap(go.transform, zombieTranMap);
			}
		}
	}
	
	public static int hasFightingPlayerCount = 0;
	public GameObject zombie1;
	public static int zombie1Count = 0;
	public GameObject zombie2;
	private int zombie2Count = 0;
	public GameObject ganster;
	public GameObject ganster2;
	private int gansterCount = 0;
	public GameObject boss;
	private int bossCount = 0;
	
	public static int curWave = 0;
	int countPerWave = 0;
	
	
	public static int needKillCount = 0;
	public static int killedCount = 0;
	public static int headshots = 0;
	public static float playTime = 0f;
	
	/// <summary>
	/// With radar on, objList and toMapList grow together, so entry i of each is an enemy and its
	/// marker.
	/// </summary>
	ArrayList objList;
	public Transform playGui;
	
	public Transform zombieMapPoint;
	ArrayList toMapList;
	
	public static int totalRewardCoins = 0;
	
	public static float ai = 0;
	
	/// <summary>
	/// Allows one gangster in each role, then sets the quota from the level: (level + 1) mod 30,
	/// with 0 read as 30, so level 29 needs 30. A quota of 10 in mixed mode splits into 3 zombie2,
	/// 4 zombie1 and 3 gangsters.
	/// </summary>
	public void CreateGangstersOnMixedMode() {
		playTime = Time.time;
		
		GangsterCS.hasFightingGCount = 0;
		GangsterCS.fightingGCount = 1;
		GangsterCS.randomWalkGCount = 1;
		GangsterCS.hideGCount = 1;
		
		headshots = 0;
		killedCount = 0;
		totalRewardCoins = 0;
		
		switch (GameData.curMode) {
			case GameMode.MixedMode :
				needKillCount = ZombieLevelC.curSelectLevel+1;
				needKillCount %= 30;
				if (needKillCount == 0) {
					needKillCount = 30;
				}
				
				zombie2Count = (int)(needKillCount*0.3f);//30% zombie2
				zombie1Count = (int)(needKillCount*0.4f);//40% zombie1
				gansterCount = needKillCount-zombie1Count-zombie2Count;
				
				ai = GameData.mixedIntelligent;
			break;
			case GameMode.CompetitiveMode :
				needKillCount = ZombieLevelC.curSelectLevel+1;
				needKillCount %= 30;
				if (needKillCount == 0) {
					needKillCount = 30;
				}
				
				zombie2Count = 0;
				zombie1Count = 0;
				gansterCount = needKillCount;
				
				ai = GameData.terroristsIntelligent;
			break;
		}
		
		// This flag overrides the mode with 200 gangsters and no zombies.
		if (Lead.bLead) {
			needKillCount = 200;
			gansterCount = needKillCount;
		}
		
		curWave = 0;
		GameData.ClearEffect();
		CreateGangstersOnMixedModeEx();
	}
	
	/// <summary>
	/// Spawns one or two enemies per wave. Markers from the last wave are destroyed before the
	/// delayed spawn.
	/// </summary>
	public void CreateGangstersOnMixedModeEx(){
		countPerWave = Random.Range(1, 3);
		curWave ++;
		Messenger<string>.Broadcast("ShowRounds", ""+curWave);
		
		foreach (Transform tm in toMapList) {
			Destroy(tm.gameObject);
		}
		toMapList.Clear();
		objList.Clear();
		
		Invoke("CreateGangstersDelayOnMixedMode", 4f);
		
	}
	
	/// <summary>
	/// Spawns the smaller of countPerWave and the kills still needed, and does nothing unless the
	/// game is playing or paused.
	/// </summary>
	private void CreateGangstersDelayOnMixedMode () {
		if (GameData.gameState != GameState.GAMEPLAY && GameData.gameState != GameState.GAMEPAUSE) {
			return;
		}
		
		int remPerCount = needKillCount-killedCount;
		int cCount = 0;
		if (countPerWave <= remPerCount) {
			cCount = countPerWave;
		} else {
			cCount = remPerCount;
		}
		
		GameData.ClearAll();
		GameObject[] gangStarPoints = GameObject.FindGameObjectsWithTag("GangstersPoint"+GameData.curMap);
		
		if(gangStarPoints.Length <= 0){
			return;
		}
		
		ArrayList GStarPoints = new ArrayList();
		GStarPoints.Clear();
		foreach (GameObject go in gangStarPoints) {
			GStarPoints.Add(go);
		}
		
		for(int i = 0; i < cCount; i ++) {
			Debug.Log(cCount);
			int index = Random.Range(0, GStarPoints.Count);
			GameObject gangGO = (GameObject)GStarPoints[index];
			// A used point is removed, so no two enemies in a wave share a spawn point.
			GStarPoints.Remove(gangGO);
			
			// The enemy type follows kill order: gangsters first, then zombie1, then zombie2. With
			// a 3/4/3 split, orders 1–3 are gangsters, 4–7 zombie1 and 8–10 zombie2.
			int curKillOrder = killedCount+i+1;
			if (curKillOrder <= gansterCount) {
				// Picks one of the two gangster prefabs with equal odds.
				int rm = Random.Range(0, 2);
				if (rm == 0) {
					if (GameData.bRadar) {
						objList.Add(Instantiate(ganster, gangGO.transform.position, Quaternion.identity));
					} else {
						Instantiate(ganster, gangGO.transform.position, Quaternion.identity);
					}
				} else {
					if (GameData.bRadar) {
						objList.Add(Instantiate(ganster2, gangGO.transform.position, Quaternion.identity));
					} else {
						Instantiate(ganster2, gangGO.transform.position, Quaternion.identity);
					}
				}
				if (GameData.bRadar) {
					Transform showZombie = (Transform)Instantiate(zombieMapPoint);
					showZombie.parent = playGui;
					toMapList.Add(showZombie);
				}
			} else if (curKillOrder <= zombie1Count+gansterCount) {
				if (GameData.bRadar) {
					objList.Add(Instantiate(zombie1, gangGO.transform.position, Quaternion.identity));
					Transform showZombie1 = (Transform)Instantiate(zombieMapPoint);
					showZombie1.parent = playGui;
					toMapList.Add(showZombie1);
				} else {
					Instantiate(zombie1, gangGO.transform.position, Quaternion.identity);
				}
			} else {
				if (GameData.bRadar) {
					objList.Add(Instantiate(zombie2, gangGO.transform.position, Quaternion.identity));
					Transform showZombie2 = (Transform)Instantiate(zombieMapPoint);
					showZombie2.parent = playGui;
					toMapList.Add(showZombie2);
				} else {
					Instantiate(zombie2, gangGO.transform.position, Quaternion.identity);
				}
			}
		}
	}
}
