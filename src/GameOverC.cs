using UnityEngine;

/// <summary>
/// The game-over screen's controller: when a level ends ("showGameOver") it pays the level's
/// reward and, on a win of the mode's highest open level on this map, opens the next level.
/// </summary>
public class GameOverC : MonoBehaviour {
	// Whether the level that ended was won.
	public static bool bWin = false;

	void Start () {
		Messenger.AddListener("showGameOver", showGameOver);
	}

	public void showGameOver(){
		GameData.gameState = GameState.GAMEOVER;
		// Zombie mode's kills are summed by ZombieModeManager, the gangster modes' by MixedModeManager.
		int reward = GameData.curMode == GameMode.ZombieMode ? ZombieModeManager.totalRewardCoins : MixedModeManager.totalRewardCoins;
		GameData.saveCoinCount(GameData.coinCount + reward);

		int map = GameData.curMap - 1;
		int maxLevel = GameData.getMapLv(GameData.curMode)[map];
		if (bWin && ZombieLevelC.curSelectLevel == maxLevel){
			GameData.saveMapLv(GameData.curMode, map, maxLevel + 1);
		}
	}
}
