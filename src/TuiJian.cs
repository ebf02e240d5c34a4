/*
 * Builds a pop-up, shown on the ShowTuiJian message, that offers the first not-yet-activated gun
 * from a fixed list. When the current map's demand outgrows the player's defense, it also shows a
 * hint to raise defense. Start subscribes to the messages and fixes a scale ratio from one sprite.
 * ShowTuiJian fills the panel and saves the prior game state. Button responses either close it
 * back to the store, or buy and unlock the offered gun through UnlockTjGun, which also stores it
 * as the main or sub selection.
 */
using UnityEngine;
using System.Collections;

public class TuiJian : MonoBehaviour {
	public GameObject tjObj;
	public GameObject rObj;
	public GameObject addDefenseObj;
	public GameObject unlockBtn;
	public GameObject unlockBtn2;
	public GameObject equiped;
	
	public UILabel addDefenseText;
	
	public UILabel addDefenseText2;
	
	public UILabel reloadTime;
		
	public UILabel shootTime;
	
	public UILabel clipSize;
	
	public UILabel attaceForce;
	
	public UISlider attaceSlider;
	
	public UISprite tjGun;

	public UILabel rGunText;

	int[] tjGuns = new int[]{ 18, 2, 3,0,1,12 };
	
	int tjIndex = 2;
	
	GameState preState;

	float sXScale;
	float sYScale;

	public UILabel gunPrice;
	
	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("TuiJianBtnResponse", TuiJianBtnResponse);
		Messenger.AddListener("ShowTuiJian", ShowTuiJian);
		Messenger.AddListener("UnlockTjGun", UnlockTjGun);

		// Scale per sprite pixel, taken from ak47_gold, so any gun sprite shown later keeps the
		// same size per pixel.
		sXScale = tjGun.gameObject.transform.localScale.x/tjGun.atlas.GetSprite("ak47_gold").inner.width;
		sYScale = tjGun.gameObject.transform.localScale.y/tjGun.atlas.GetSprite("ak47_gold").inner.height;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void ShowTuiJian(){
		if(Lead.bLead || Lead.bLead2){
			return;
		}
		ArrayList arrayList  = new ArrayList();
		
		for(int i=0;i<tjGuns.Length;i++){
			if(!GameData.gunBActivate[tjGuns[i]]){
				arrayList.Add(tjGuns[i]);
			}
		}
		// Example: map level 2 gives needAttack 2.5*(4*2.25+4)=32.5. With defensePower 2000 the
		// scale is 32.5/2=16.25, under the 20 that shows the defense hint.
		float needAttack = 2.5f*(GameData.mapLv[GameData.curMap-1]*GameData.mapLv[GameData.curMap-1]*2.25f+4);
		float needDefenseScale = needAttack/(0.0005f*GameData.defensePower+1);
		
		// With nothing to offer and no hint needed, the game state is left untouched and nothing
		// opens.
		if(arrayList.Count <=0 && needDefenseScale <= 20){ 
			return ;
		}
		
		// Saved so CloseBtn can reopen the store in the state the game was in before.
		preState = GameData.gameState;
		GameData.gameState = GameState.GAMETUIJIAN;
		
		tjObj.SetActiveRecursively(true);
		
		if(arrayList.Count > 0){
			rObj.SetActiveRecursively(true);

			equiped.SetActiveRecursively(false);
			
			tjIndex = (int)arrayList[0];
			
			unlockBtn.SetActiveRecursively(false);
			unlockBtn2.SetActiveRecursively(true);
			
			gunPrice.text = ""+GameData.gunsPrice[tjIndex];
			
			reloadTime.text = ""+GameData.RELOAD[tjIndex]+"S";
			
			shootTime.text = ""+GameData.FRATES[tjIndex];
			
			clipSize.text = ""+GameData.gunsBulletsPerClip[tjIndex]+GameData.fa;
			
			attaceForce.text = ""+GameData.gunsAttackPower[tjIndex];
			
			// The bar is full when attack equals twice the gunsAttackPowerPre value.
			attaceSlider.sliderValue = GameData.gunsAttackPower[tjIndex]/(2*GameData.gunsAttackPowerPre[tjIndex]);
			
			tjGun.spriteName = GameData.wpSpriteNames[tjIndex];

			Vector3 sc;

			sc.x = tjGun.atlas.GetSprite(tjGun.spriteName).inner.width*sXScale;
			sc.y = tjGun.atlas.GetSprite(tjGun.spriteName).inner.height*sYScale;
			sc.z = tjGun.transform.localScale.z;
			tjGun.transform.localScale = sc;
		}else{
			rObj.SetActiveRecursively(false);
		}
		
		if(needDefenseScale > 20){
			addDefenseObj.SetActiveRecursively(true);
			
			addDefenseText.text = GameData.adddefense.Replace("$",""+GameData.mapLv[GameData.curMap-1]);
			
			addDefenseText.text = addDefenseText.text.Replace("AA",""+needAttack);
			
			addDefenseText.text = addDefenseText.text.Replace("BB",""+GameData.defensePower);
			
			addDefenseText.text = addDefenseText.text.Replace("CC",""+needDefenseScale);
			
			// This is the defense at which the scale above equals 15. With needAttack 32.5 it is
			// about 2333.3, and 32.5/(0.0005*2333.3+1)=15.
			float needDefense = ((needAttack/15)-1)*2000;
			
			addDefenseText2.text = GameData.adddefense0.Replace("DD",""+needDefense);
			
			addDefenseText2.text = addDefenseText2.text.Replace("XX",""+15);
			
			addDefenseText.text = addDefenseText.text.Replace("SS",GameData.mapNames[GameData.curMap-1]);

		}else{
			addDefenseObj.SetActiveRecursively(false);
		}
	}
	
	public void UnlockTjGun(){
		GameData.saveGunBActivate(tjIndex,true);

		equiped.SetActiveRecursively(true);
		
		unlockBtn.SetActiveRecursively(false);
		unlockBtn2.SetActiveRecursively(false);

		bool bMain = false;

		// Guns found in StoreC.mainGunIndex become the saved main gun and the current one; others
		// are saved only as the sub gun.
		foreach(int mi in StoreC.mainGunIndex){
			if(tjIndex == mi){
				bMain = true;
			}
		}
	
		if(bMain){
			GameData.saveCurSelectedMainGun(tjIndex);
			GameData.curSelectedGun = tjIndex;
		}else{
			GameData.saveCurSelectedSubGun(tjIndex);
		}
	}
	
	public void TuiJianBtnResponse(string btnname){
		if("CloseBtn".Equals(btnname)){
			tjObj.SetActiveRecursively(false);
			Messenger<GameState>.Broadcast("ShowStore",preState);
		}else if("AddDefenseBtn".Equals(btnname)){
			tjObj.SetActiveRecursively(false);
			Messenger<GameState>.Broadcast("ShowStore",GameState.GAMEPROFILE);
		}else if("BuyWPBtn".Equals(btnname)){
			
		}else if("BuyWPBtn2".Equals(btnname)){
			// Unlocks only when Buy returns a positive result.
			if(GameData.Buy(1,GameData.gunsPrice[tjIndex])>0){
				UnlockTjGun();
			}
		}
	}
}
