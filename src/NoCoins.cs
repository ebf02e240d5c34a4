/*
 * Shows the not-enough-coins prompt. OK clears GameData through ClearAll and ClearEffect, opens
 * the shop, and hides the screen recorded in preState. Cancel closes the prompt and restores the
 * previous game state.
 */
using UnityEngine;

public class NoCoins : MonoBehaviour {
	public GameObject noCoinsObj;
	public GameObject mapObj;
	public GameObject tuijianObj;
	public GameObject recommandObj;
	private GameState preState;
	void Start () {
		Messenger<string>.AddListener("NoCoinsBtnResponse", NoCoinsBtnResponse);
		Messenger.AddListener("ShowNoCoins", ShowNoCoins);
	}
	void Update () {
	}
	public void NoCoinsBtnResponse(string btnname){
		if ("OkBtn".Equals(btnname)){
			GameData.ClearAll();
			GameData.ClearEffect();
			noCoinsObj.SetActiveRecursively(false);
			Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESHOP);
			// Only the play, map, tuijian and recommend screens are hidden here. Any other
			// previous screen stays as it is.
			if (preState == GameState.GAMEPLAY){
				Messenger<bool>.Broadcast("ShowPlay",false);
			}else if (preState == GameState.GAMEMAP){
				mapObj.SetActiveRecursively(false);
			}else if (preState == GameState.GAMETUIJIAN){
				tuijianObj.SetActiveRecursively(false);
			}else if (preState == GameState.GAMERECOMMAND){
				recommandObj.SetActiveRecursively(false);
			}
		}else if ("CancelBtn".Equals(btnname)){
			GameData.gameState = preState;
			noCoinsObj.SetActiveRecursively(false);	
		}
	}
	public void ShowNoCoins(){
		preState = GameData.gameState;
		GameData.gameState = GameState.GAMENOCOINS;
		noCoinsObj.SetActiveRecursively(true);		
	}	
}
