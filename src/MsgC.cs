/*
 * Shows a modal message box and puts GameData.gameState back to the pre-message state when
 * CloseBtn is pressed.
 */
using UnityEngine;

public class MsgC : MonoBehaviour {
	public GameObject msgObj;
	private GameState preState;
	public UILabel msg;
	void Start () {
		Messenger<string>.AddListener("MsgBtnResponse", MsgBtnResponse);
		Messenger<string>.AddListener("ShowMsg", ShowMsg);
	}
	void Update () {
	}
	public void MsgBtnResponse(string btnname){
		if ("CloseBtn".Equals(btnname)){
			GameData.gameState = preState;
			msgObj.SetActiveRecursively(false);	
		}
	}
	public void ShowMsg(string msg){
		this.msg.text = msg;
		// A second message keeps the state from before the first.
		if (GameData.gameState != GameState.GAMEMSG) {
			preState = GameData.gameState;
		}
		GameData.gameState = GameState.GAMEMSG;
		msgObj.SetActiveRecursively(true);	
	}	
}
