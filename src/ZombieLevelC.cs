/*
 * Runs a paged level picker for the current map in competitive, zombie or mixed mode, eight levels
 * per page. ShowZombieLevel reads the mode's reached level from GameData, swaps the mode sprites,
 * selects that level and jumps to its page. ShowLevel then paints the boxes, ranks and kill task
 * from curPage, maxLevel and curSelectLevel. Button messages switch mode, page or selection and
 * redraw, open leaderboards, go back to the store, or start play.
 */
using UnityEngine;

public class ZombieLevelC : MonoBehaviour {
	/// <summary>
	/// Level number picked on this screen; ShowZombieLevel resets it to the mode's highest reached
	/// level.
	/// </summary>
	public static int curSelectLevel = 0 ;
	
	public GameObject zombieLevelObj;

	public UISlicedSprite[] levelBoxs;
	
	public UILabel[] levels;
	
	public UILabel[] ranks;
	
	public UILabel task;
	
	public UILabel reward;

	public UISlicedSprite map;

	public UILabel mapName;

	public UILabel modeName;

	public GameObject cSprite;
	public GameObject zSprite;
	public GameObject mSprite;

	public GameObject cSprites;
	public GameObject zSprites;
	public GameObject mSprites;

	int curPage;
	
	int pageCount;
	
	int maxLevel;
	
	int onePageLevel = 8;

	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("ZombieLevelBtnResponse", ZombieLevelBtnResponse);
		Messenger.AddListener("ShowZombieLevel", ShowZombieLevel);

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ZombieLevelBtnResponse(string btnname){
		if("StartBtn".Equals(btnname)){
			Messenger.Broadcast("CreateMap");
			// GAMEPLAY is set between CreateMap and ShowPlay, so listeners of the later messages
			// see the play state.
			GameData.gameState = GameState.GAMEPLAY;
			Messenger<bool>.Broadcast("ShowPlay",true);
			Messenger.Broadcast("startGame");
			Messenger.Broadcast("updatePlayData");

			zombieLevelObj.SetActiveRecursively(false);
		}else if("ModeC".Equals(btnname)){		
			// Mode buttons go through ShowZombieLevel so maxLevel, selection and page are
			// recomputed for the new mode.
			GameData.curMode = GameMode.CompetitiveMode;
			modeName.text = "Competitive Mode";
			ShowZombieLevel();
			Debug.Log("C");
		}else if("ModeZ".Equals(btnname)){		
			GameData.curMode = GameMode.ZombieMode;
			modeName.text = "Zombie Mode";
			ShowZombieLevel();
			Debug.Log("Z");
		}else if("ModeM".Equals(btnname)){		
			GameData.curMode = GameMode.MixedMode;
			modeName.text = "Mixed Mode";
			ShowZombieLevel();
			Debug.Log("M");
		}else if("nextBtn".Equals(btnname)){
			// Pages run from 1 to pageCount; these guards keep curPage in that range.
			if(curPage >= pageCount){
				return;
			}
			
			curPage++;
			
			ShowLevel();
		}else if("preBtn".Equals(btnname)){
			if(curPage <= 1){
				return ;
			}
			
			curPage --;
			
			ShowLevel();
		}else if(btnname.StartsWith("LevelBtn")){
			string leveli = btnname.Replace("LevelBtn","");

			int levelIndex = int.Parse(leveli);

			// Button numbers start at 1 within a page, e.g. LevelBtn3 on page 2 is level 11.
			// Levels above maxLevel are not selectable, but the page is still redrawn.
			int realLevelIndex = (curPage-1)*onePageLevel+levelIndex;

			if(realLevelIndex <= maxLevel){
				curSelectLevel = realLevelIndex;
			}

			ShowLevel();
		}else if("RankBtn".Equals(btnname)){
			if(GameData.curMode == GameMode.CompetitiveMode){
				// The first argument is the mode's reached level on this map. The second is
				// curMap, offset by 5 for competitive mode and by 10 for mixed mode.
				U3dCallAndroid.ShowLeaderboardsRequested(GameData.mapCLv[GameData.curMap-1],GameData.curMap+5);
			}else if(GameData.curMode == GameMode.MixedMode){
				U3dCallAndroid.ShowLeaderboardsRequested(GameData.mapMLv[GameData.curMap-1],GameData.curMap+10);
			}else if(GameData.curMode == GameMode.ZombieMode){
				U3dCallAndroid.ShowLeaderboardsRequested(GameData.mapLv[GameData.curMap-1],GameData.curMap);
			}
			
		}else if("BackBtn".Equals(btnname)){
			zombieLevelObj.SetActiveRecursively(false);
			
			Messenger<GameState>.Broadcast("ShowStore",GameState.GAMESWITCHWEAPONS);
		}
	}
	
	void ShowLevel(){
		for(int i=0;i<onePageLevel;i++){
			int reali  = (curPage-1)*onePageLevel+(i+1);
			
			if(reali <= maxLevel){
				// Reached levels use levelbox2 and later ones levelbox1; the selected level's
				// levelbox3 overrides either.
				levelBoxs[i].spriteName = "levelbox2";
			}else{
				levelBoxs[i].spriteName = "levelbox1";
			}
			
			if(reali == curSelectLevel){
				levelBoxs[i].spriteName = "levelbox3";
			}
			
			levels[i].text = ""+reali;
			
			// Ranks are shown up to the current mode's reached level.
			if(reali <= maxLevel){
				ranks[i].gameObject.SetActiveRecursively(true);
				
				int maprank = GameData.getMapRank(GameData.curMap,reali,GameData.curMode);
				
				string rank = "";
				
				// Ranks 4 to 1 map to A to D; any other value shows blank.
				switch(maprank){
				case 4:
					rank = "A";
					break;
				case 3:
					rank = "B";
					break;
				case 2:
					rank = "C";
					break;
				case 1:
					rank = "D";
					break;
				default:
					rank = "";
					break;
				}
				
				ranks[i].text = rank;
			}else{
				ranks[i].gameObject.SetActiveRecursively(false);
			}
		}
		
		// The kill target cycles from 1 to 30 with the level: level 1 needs 2, level 29 needs 30
		// and level 30 wraps to 1.
		int killCount = curSelectLevel+1;
		killCount = killCount % 30;
		if(killCount == 0)
			killCount = 30;
		
		if(GameData.curMode == GameMode.CompetitiveMode){
			task.text = (GameData.needKillG).Replace("$",""+killCount);
		}else if(GameData.curMode == GameMode.ZombieMode){
			task.text = (GameData.needKill).Replace("$",""+killCount);
		}else if(GameData.curMode == GameMode.MixedMode){
			// Mixed split, example killCount 10: 7 of one kind and 3 of the other.
			int gc = (int)(killCount*0.7f);
			// The cast truncates the first count, e.g. killCount 5 gives 3 and 2.
			int zc = killCount - gc;
			task.text = (GameData.needKillGZ.Replace("$",""+gc)).Replace("%",""+zc);
		}
	}
	
	public void ShowZombieLevel(){
		GameData.gameState = GameState.GAMEZOMBIELEVEL;
		
		zombieLevelObj.SetActiveRecursively(true);
	
		// Each mode hides its own selector sprite, shows the other two, and shows only its own
		// sprite group.
		if(GameData.curMode == GameMode.CompetitiveMode){
			maxLevel = GameData.mapCLv[GameData.curMap-1];

			cSprite.SetActive(false);
			zSprite.SetActive(true);
			mSprite.SetActive(true);


			cSprites.SetActive(true);
			zSprites.SetActive(false);
			mSprites.SetActive(false);

			modeName.text = "Competitive Mode";
		}else if(GameData.curMode == GameMode.ZombieMode){
			maxLevel = GameData.mapLv[GameData.curMap-1];

			cSprite.SetActive(true);
			zSprite.SetActive(false);
			mSprite.SetActive(true);
			
			
			cSprites.SetActive(false);
			zSprites.SetActive(true);
			mSprites.SetActive(false);

			modeName.text = "Zombie Mode";
		}else if(GameData.curMode == GameMode.MixedMode){
			maxLevel = GameData.mapMLv[GameData.curMap-1];

			cSprite.SetActive(true);
			zSprite.SetActive(true);
			mSprite.SetActive(false);
			
		
			cSprites.SetActive(false);
			zSprites.SetActive(false);
			mSprites.SetActive(true);
			modeName.text = "Mixed Mode";
		}
		
		// The selection defaults to the highest reached level, shown on the last page.
		curSelectLevel = maxLevel;
		
		// The last page holds maxLevel: 17 gives 16/8+1=3 pages and 16 gives 2. A maxLevel of 0
		// gives 1, since integer division truncates -1/8 to 0.
		curPage = pageCount = (maxLevel-1)/onePageLevel+1;
		
		ShowLevel();
		
		map.spriteName = "map"+GameData.curMap;
		
		mapName.text = ""+GameData.mapNames[GameData.curMap-1];
	}
}
