/*
 * Mirrors ZombieModeManager.crystalBlood into a health slider, and ends the game as a loss on the
 * first frame it drops below zero; bLive stops that from repeating.
 */
using UnityEngine;

public class TargetCamera : MonoBehaviour {
	public static float sliderValue = 0;
	
	public UISlider bloodSlider;
	
	float rotationSpeed = 30f;
	
	bool bLive = true;
	
	float preBlood;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(ZombieModeManager.crystalBlood < 0 && bLive ){
			bLive = false;
			
			Player.bGameOver = true;
			
			Player.lifeValue = 0;
			
			GameOverC.bWin = false;
			
			float bv = 0;
			bloodSlider.sliderValue = bv;
			sliderValue = bv;
			
			Messenger.Broadcast("showGameOver");
			return ;
		}
		
		if(ZombieModeManager.crystalBlood != preBlood){
			// This is the fraction of full health, e.g. 250 of 1000 gives 0.25, and it is
			// recomputed only when the value changed.
			float bv = ZombieModeManager.crystalBlood/ZombieModeManager.fullCrystalBlood;
		
			bloodSlider.sliderValue = bv;
			
			sliderValue = bv;
			
			preBlood = ZombieModeManager.crystalBlood;
		}
		
		
	}
}
