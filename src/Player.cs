using UnityEngine;

/// <summary>
/// The player on "_Player": starts a level on "startGame", takes the gangsters' shots through
/// ApplyDamage and keeps whether the gun may fire (setShoot from SniperAnim).
/// </summary>
public class Player : MonoBehaviour {
	public static bool bGameOver = false;
	public static float lifeValue = 100f;
	public static float ShootingInterval = 0.1f;

	float fullLifeValue = 100f;
	public bool bShoot = true;

	void Start () {
		Messenger.AddListener("startGame", startGame);
	}

	/// <summary>
	/// Zombie mode starts its waves; the competitive and mixed modes start the gangsters'.
	/// </summary>
	public void startGame(){
		bGameOver = false;
		lifeValue = fullLifeValue;
		GangsterCS.ResetGangster();
		if (GameData.curMode == GameMode.ZombieMode){
			Messenger.Broadcast("CreateZombie");
		}else{
			Messenger.Broadcast("CreateGangstersOnMixedMode");
		}
	}

	/// <summary>
	/// Life falls by the damage; at 0 the game is lost, once, as TargetCamera loses it.
	/// </summary>
	public void ApplyDamage(float damage){
		if (bGameOver){
			return;
		}
		lifeValue -= damage;
		if (lifeValue <= 0){
			bGameOver = true;
			lifeValue = 0;
			GameOverC.bWin = false;
			Messenger.Broadcast("showGameOver");
		}
	}

	public void setShoot(bool b){
		bShoot = b;
	}
}
