/*
 * Drives the game-mode screen. A popup list picks competitive, zombie or mixed mode and shows that
 * mode's panel. Buttons adjust the match counts, and sliders set the AI levels. Edits are made to
 * GameData fields in memory and are persisted only when CloseBtn is pressed, after which the store
 * reopens in the state recorded by ShowMode.
 */
using UnityEngine;

public class ModeC : MonoBehaviour {
	public GameObject mode;
	private GameState preState;
	public UIPopupList popUpList;
	public GameObject cMode;
	public GameObject zMode;
	public GameObject mMode;
	public UILabel cTCount;
	public UILabel mTCount;
	public UILabel ctAi;
	public UILabel mtAi;
	public UISlider ctUISlider;
	public UISlider mtUISlider;
	public UILabel zombieModeDesc;
	void Start () {
		Messenger<string>.AddListener("ModeBtnResponse", ModeBtnResponse);
		Messenger.AddListener("ShowMode", ShowMode);
	}
	void Update () {
	}
	/// <summary>
	/// Compares the popup text with GameData's mode labels. It sets curMode and shows exactly one
	/// mode panel, and an unmatched string changes nothing.
	/// </summary>
	public void OnSelectionChange(string item){
		if (GameData.cMode.Equals(item)){
			GameData.curMode = GameMode.CompetitiveMode;
			cMode.SetActiveRecursively(true);
			zMode.SetActiveRecursively(false);
			mMode.SetActiveRecursively(false);	
		}else if (GameData.zMode.Equals(item)){
			GameData.curMode = GameMode.ZombieMode;
			cMode.SetActiveRecursively(false);
			zMode.SetActiveRecursively(true);
			mMode.SetActiveRecursively(false);	
		}else if (GameData.mMode.Equals(item)){
			GameData.curMode = GameMode.MixedMode;
			cMode.SetActiveRecursively(false);
			zMode.SetActiveRecursively(false);
			mMode.SetActiveRecursively(true);	
		}	
	}
	public void ModeBtnResponse(string btnname){
		if ("CloseBtn".Equals(btnname)){
			//save
			GameData.saveTerroristsIntelligent(GameData.terroristsIntelligent);
			GameData.saveMixedIntelligent(GameData.mixedIntelligent);
			GameData.saveCompetitiveModeGCount(GameData.competitiveModeGCount);
			GameData.saveMixedModeGCount(GameData.mixedModeGCount);
            // During the Lead.bLead2 flow, zombie mode is saved regardless of what the player
            // picked.
            if (Lead.bLead2)
            {
                GameData.saveCurMode(GameMode.ZombieMode);
            }
            else
            {
                GameData.saveCurMode(GameData.curMode);
            }
			mode.SetActiveRecursively(false);
			Messenger<GameState>.Broadcast("ShowStore", preState);
		}else if ("AddBtn".Equals(btnname)){
			// Match counts are clamped to 1..50. At a limit the press is ignored and the label is
			// left unchanged.
			if (GameData.competitiveModeGCount>=50){
				return;
			}
			GameData.competitiveModeGCount++;
			cTCount.text = string.Empty+GameData.competitiveModeGCount;
		}else if ("ReduceBtn".Equals(btnname)){
			if (GameData.competitiveModeGCount<=1){
				return;
			}
			GameData.competitiveModeGCount--;
			cTCount.text = string.Empty+GameData.competitiveModeGCount;
		}else if ("AddBtn1".Equals(btnname)){
			if (GameData.mixedModeGCount>=50){
				return;
			}
			GameData.mixedModeGCount++;
			mTCount.text = string.Empty+GameData.mixedModeGCount;
		}else if ("ReduceBtn1".Equals(btnname)){
			if (GameData.mixedModeGCount<=1){
				return;
			}
			GameData.mixedModeGCount--;
			mTCount.text = string.Empty+GameData.mixedModeGCount;
		}
	}
	public void OnIntelligentC(){
		// Maps slider 0..1 to an AI level of 1..101. For example, slider 0.5 gives 1 + 50 = 51.
		// ShowMode reverses this with (level - 1) * 0.01.
		GameData.terroristsIntelligent = 1+(int)(ctUISlider.sliderValue * 100);
		ctAi.text = GameData.gAi + GameData.terroristsIntelligent;
	}
	public void OnIntelligentM(){
		GameData.mixedIntelligent = 1+(int)(mtUISlider.sliderValue * 100);
		mtAi.text = GameData.eAi + GameData.mixedIntelligent;
	}
	public void ShowMode(){
		Debug.Log(GameData.curMode);
		switch (GameData.curMode){
		case GameMode.CompetitiveMode:
			popUpList.selection = GameData.cMode;
			break;
		case GameMode.ZombieMode:
			popUpList.selection = GameData.zMode;
			break;	
		case GameMode.MixedMode:
			popUpList.selection = GameData.mMode;
			break;
		}
		cTCount.text = string.Empty+GameData.competitiveModeGCount;
		mTCount.text = string.Empty+GameData.mixedModeGCount;
		ctAi.text = "Terrorist AI:" + (GameData.terroristsIntelligent);
		ctUISlider.sliderValue = (GameData.terroristsIntelligent-1) * 0.01f;
		mtAi.text = "Enemy AI:" + (GameData.mixedIntelligent);
		mtUISlider.sliderValue = (GameData.mixedIntelligent-1) * 0.01f;
		// preState is read before gameState is overwritten. CloseBtn uses it to tell the store
		// which state to return to.
		preState = GameData.gameState;
		GameData.gameState = GameState.GAMEMODE;
		mode.SetActiveRecursively(true);	
		zombieModeDesc.text = GameData.mapNames[0]+" Map Lv."+GameData.mapLv[0]+"\r\n"+
			GameData.mapNames[1]+" Map Lv."+GameData.mapLv[1]+"\r\n"+
			GameData.mapNames[2]+" Map Lv."+GameData.mapLv[2]+"\r\n"+
			GameData.mapNames[3]+" Map Lv."+GameData.mapLv[3]+"\r\n"+
			GameData.mapNames[4]+" Map Lv."+GameData.mapLv[4];
		// The popup selection was set directly above, so this call syncs curMode and the visible
		// panel with it.
		OnSelectionChange(popUpList.selection);
	}	
}
