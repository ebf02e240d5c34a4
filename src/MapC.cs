/*
 * Handles the map-selection screen and the device back key. The back key is routed to whichever
 * screen owns GameData.gameState, by broadcasting that screen's close or back button name. Map
 * buttons preview any map but only make unlocked ones current, and the unlock button buys the
 * previewed map. Other buttons hand off to Android calls for exit, more games, achievements and
 * leaderboards.
 */
using UnityEngine;
public class MapC : MonoBehaviour {
	public GameObject mapObj;
	private GameState preState;
	public UISlicedSprite selectedMap;
	private int selectMap = 1;
	public GameObject unlockBtn;
	public UILabel mapPrice;
	public UILabel mapName;
	void Start () {
		Messenger<string>.AddListener("MapBtnResponse", MapBtnResponse);
		Messenger<bool>.AddListener("ShowMap", ShowMap);
	}
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){//Android phone - backkey(esc)
			Messenger.Broadcast("buttonClick");
			// While either Lead flag is set, the back key is ignored; only the click sound is
			// broadcast.
			if (Lead.bLead || Lead.bLead2){
				return;
			}
			switch (GameData.gameState){
			case GameState.GAMEPLAY:
				Messenger<string>.Broadcast("ResponsePlayBtn","BackBtn");
				break;
			case GameState.GAMERECOMMAND:
				Messenger<string>.Broadcast("RecommendBtnResponse","CloseBtn");
				break;
			case GameState.GAMESETTING:
				Messenger<string>.Broadcast("SettingBtnResponse","CloseBtn");
				break;
			case GameState.GAMEMODE:
				Messenger<string>.Broadcast("ModeBtnResponse","CloseBtn");
				break;
			case GameState.GAMESWITCHWEAPONS:
			case GameState.GAMESHOP:
			case GameState.GAMEEQUIP:
			case GameState.GAMEPROFILE:
			case GameState.GAMEMAP:
				Messenger<string>.Broadcast("ResponseStoreBtn","BackBtn");
				break;
			case GameState.GAMEOVER:
				Messenger<string>.Broadcast("ResponseGameOverBtn","CBtn");
				break;
			case GameState.GAMEPAUSE:
				Messenger<string>.Broadcast("PauseBtnResponse","CBtn");
				break;
			case GameState.GAMEZOMBIELEVEL:
				Messenger<string>.Broadcast("ZombieLevelBtnResponse","BackBtn");
				break;
			case GameState.GAMEFIRST:
				Messenger<string>.Broadcast("FirstBtnResponse","ExitBtn");
				break;
			}
		}
	}
	public void MapBtnResponse(string btnname){
		if ("ExitBtn".Equals(btnname)){
			Ads.ads.showAllAds();
			U3dCallAndroid.OpenExitDialog();
		}else if (btnname.StartsWith("mapBtn")){
			// Button names carry a 1-based map number: "mapBtn3" gives index 3, which reads slot 2
			// of the map arrays.
			string temp = btnname.Replace("mapBtn",string.Empty);
			int index = int.Parse(temp);
			// GameData.curMap changes only for unlocked maps. selectMap always follows the click,
			// so locked maps can still be previewed with their price.
			if (GameData.mapBActivate[index - 1]){
				GameData.curMap = index;
			}
			selectMap = index;
			selectedMap.spriteName = "map"+selectMap;
			if (GameData.mapBActivate[selectMap - 1]){
				unlockBtn.SetActiveRecursively(false);
			}else{
				mapPrice.text = string.Empty+GameData.mapPrice[selectMap - 1];
				unlockBtn.SetActiveRecursively(true);
			}
			mapName.text = GameData.mapNames[selectMap - 1];	
		}else if (btnname.StartsWith("UnlockBtn")){
			// A positive result from Buy counts as a successful purchase. On success the map is
			// made current, saved as unlocked, and the unlock button is hidden.
			if (GameData.Buy(1,GameData.mapPrice[selectMap - 1])>0){
				GameData.curMap = selectMap;
				GameData.saveMapBActivate(selectMap - 1,true);
				unlockBtn.SetActiveRecursively(false);
			}
		}else if("MoreBtn".Equals(btnname)){
			U3dCallAndroid.ShowMoreGames();
		}else if("CjBtn".Equals(btnname)){
			int temp = 0;
			// Finds the highest level among maps 0 to 4, which is what the achievements call
			// receives.
			temp = GameData.mapLv[0] > GameData.mapLv[1] ? GameData.mapLv[0] : GameData.mapLv[1];
			temp = temp > GameData.mapLv[2] ? temp : GameData.mapLv[2];
			temp = temp > GameData.mapLv[3] ? temp : GameData.mapLv[3];
			temp = temp > GameData.mapLv[4] ? temp : GameData.mapLv[4];
			U3dCallAndroid.ShowAchievementsRequested(temp);	
		}else if ("RankBtn".Equals(btnname)){
            U3dCallAndroid.ShowLeaderboardsRequested(GameData.mapLv[GameData.curMap - 1], GameData.curMap);
		}
	}
	/// <summary>
	/// Passing false only hides the screen. It does not touch gameState.
	/// </summary>
	public void ShowMap(bool bShow){
		if (!bShow){
			mapObj.SetActiveRecursively(false);
			return;
		}
		preState = GameData.gameState;
		GameData.gameState = GameState.GAMEMAP;
		mapObj.SetActiveRecursively(true);
		selectedMap.spriteName = "map"+selectMap;
		Debug.Log(GameData.mapBActivate[selectMap-1]);
		if (GameData.mapBActivate[selectMap - 1]){
			unlockBtn.SetActiveRecursively(false);
		}else{
			unlockBtn.SetActiveRecursively(true);
		}
		mapName.text = GameData.mapNames[selectMap - 1];	
	}
}
