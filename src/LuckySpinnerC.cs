/*
 * Runs the lucky-spinner screen. A purchase button charges coins and starts a spin. The spin is a
 * highlight that hops from box to box through repeated Invoke calls, slows down, and stops on a
 * prize that was drawn by weighted chance at the start. The prize is then saved to GameData and
 * shown in a dialog. Queued extra spins are started from that dialog's OK button. bFinish and
 * btnEnable keep purchases and the back button locked until the dialog appears.
 */
using UnityEngine;

public class LuckySpinnerC : MonoBehaviour {
	public GameObject luckySpinnerObj;//spinner
	private GameState preState;
	public UILabel[] oreLabel;//ore
	public UILabel coins;
	public GameObject[] boxs;//boxs
	public GameObject luckyBox;//lucky box
	/// <summary>
	/// Box the highlight is on right now. It starts at 0 and moves one step per hop.
	/// </summary>
	private int luckyBoxIndex=0;//index of boxs randomly
	/// <summary>
	/// Prize box drawn in StartLuckyBox. The spin can only stop when luckyBoxIndex reaches this
	/// value.
	/// </summary>
	private int sureLuckyBoxIndex=0;//sure loucky box index
	private float rotateTime=0;//rotate randomly
	private float startRotateTime=0;//lucky box rotation start time
	public GameObject luckyDlgObj;//lucky dialog
	public UILabel luckyCountText;//lucky basic multiple
	public UISlicedSprite luckyObj;//lucky object
	private int luckySpinnerCount=0;//number of lucky prizes
	private int luckyCount = 1;//lucky object multiple
	private bool bFinish=true;//Lvky Box rotation end?
	/// <summary>
	/// Delay in seconds between hops. It grows during deceleration and is reset to 0.05 when a spin
	/// ends.
	/// </summary>
	private float rotateSpeed=0.05f;//Rotation speed
	/// <summary>
	/// Weight of each box, in box order. The weights sum to 1.0.
	/// </summary>
	private float[] chance={0.2f,0.2f,0.08f,0.08f,0.08f,0.06f,0.06f,0.03f,0.04f,0.05f,0.05f,0.04f,0.03f};
	private string luckySpriteName=string.Empty;
	//btn can click?
	private bool btnEnable = true;
	void Start(){
		Messenger<string>.AddListener("LuckySpinnerBtnResponse", LuckySpinnerBtnResponse);
		Messenger.AddListener("ShowLuckySpinner", ShowLuckySpinner);
		Messenger.AddListener("updateLuckySpinner", updateLuckySpinner);
	}
	void Update () {
	
	}
	/// <summary>
	/// Draws the prize and starts the hop loop. Callers must check bFinish first, because a second
	/// call during a spin would start a second Invoke chain.
	/// </summary>
	public void StartLuckyBox(){
		bFinish=false;
		// Random.Range with int arguments returns 0..99, so cValue falls between 0.00 and 0.99 in
		// steps of 0.01.
		float cValue = Random.Range(0,100)/100f;
		Debug.Log ("cValue:"+cValue);
		int index = 0;
		float preChance=0;
		// Cumulative pick: the first index whose running total exceeds cValue wins. For example,
		// with cValue 0.45, box 0 covers up to 0.2 and box 1 up to 0.4, so box 2 is chosen because
		// 0.45 < 0.48.
		for (; index < chance.Length; index++) {
			if (cValue<chance[index]+preChance){
				Debug.Log ("index:"+index);
				break;
			}else{
				Debug.Log ("chance[index]+preChance:"+(chance[index]+preChance));
				preChance +=chance[index];
			}
		}
		sureLuckyBoxIndex = index;
		// The int overload gives a whole number of seconds from 4 to 7. This is the minimum spin
		// time before a stop is allowed.
		rotateTime = Random.Range(4,8);
		startRotateTime = Time.time;
		Debug.Log ("sureLuckyBoxIndex:"+sureLuckyBoxIndex);
		Debug.Log ("rotateTime:"+rotateTime);
		LuckyBox();
	}
	/// <summary>
	/// Moves the highlight one box, wrapping at the end of boxs. It then either finishes or
	/// schedules itself again after rotateSpeed seconds. It stops only after rotateTime has elapsed
	/// and the highlight sits on the drawn box.
	/// </summary>
	public void LuckyBox(){
		luckyBoxIndex++;
		if (luckyBoxIndex >= boxs.Length) {
			luckyBoxIndex = 0;
		}
		luckyBox.transform.position = boxs [luckyBoxIndex].transform.position;		
		if ((Time.time - startRotateTime) > rotateTime && (luckyBoxIndex == sureLuckyBoxIndex)){
			rotateSpeed =0.05f;
			Debug.Log("finish");
			// At this point luckyBoxIndex equals sureLuckyBoxIndex, so saveLuckyObj awards the
			// drawn prize.
			saveLuckyObj();
			updateLuckySpinner();
			// The one-second delay leaves the final box visible before the dialog appears.
			// ShowLuckyDlg is also what sets bFinish again.
			Invoke("ShowLuckyDlg",1);	
			return;
		}
		Invoke ("LuckyBox",rotateSpeed);
		//deceleration
		if ((Time.time-startRotateTime>rotateTime*0.7f)&&rotateSpeed<0.2f){
			rotateSpeed+=0.05f;
		}
	}

	/// <summary>
	/// Awards the prize for luckyBoxIndex and records its sprite name and amount for the dialog.
	/// The sprite name is built from the enum name. Prop cases append a tier digit that is one more
	/// than the second index passed to savePropCount, so slot 2 gives suffix 3.
	/// </summary>
	private void saveLuckyObj (){
		switch (luckyBoxIndex) {
		case 0://coins
			GameData.saveCoinCount (GameData.coinCount + 200);
			luckySpriteName = "coins";
			luckyCount = 200;
			break;
		case 1://soul stone
			GameData.saveMineralCount ((int)MineralClassify.SoulStone, GameData.mineralCount [(int)MineralClassify.SoulStone] + 1);
			luckySpriteName = string.Empty + MineralClassify.SoulStone;
			luckyCount = 1;
			break;
		case 2://iron
			GameData.saveMineralCount ((int)MineralClassify.IronOre, GameData.mineralCount [(int)MineralClassify.IronOre] + 1);
			luckySpriteName = string.Empty + MineralClassify.IronOre;
			luckyCount = 1;
			break;
		case 3://aluminum
			GameData.saveMineralCount ((int)MineralClassify.AluminumOre, GameData.mineralCount [(int)MineralClassify.AluminumOre] + 1);
			luckySpriteName = string.Empty + MineralClassify.AluminumOre;
			luckyCount = 1;
			break;
		case 4://manganese
			GameData.saveMineralCount ((int)MineralClassify.Manganeseore, GameData.mineralCount [(int)MineralClassify.Manganeseore] + 1);
			luckySpriteName = string.Empty + MineralClassify.Manganeseore;
			luckyCount = 1;
			break;
		case 5://gold
			GameData.saveMineralCount ((int)MineralClassify.GoldOre, GameData.mineralCount [(int)MineralClassify.GoldOre] + 1);
			luckySpriteName = string.Empty + MineralClassify.GoldOre;
			luckyCount = 1;
			break;
		case 6://titanium
			GameData.saveMineralCount ((int)MineralClassify.TitaniumOre, GameData.mineralCount [(int)MineralClassify.TitaniumOre] + 1);
			luckySpriteName = string.Empty + MineralClassify.TitaniumOre;
			luckyCount = 1;
			break;
		case 7://diamond
			GameData.saveMineralCount ((int)MineralClassify.BloodDiamond, GameData.mineralCount [(int)MineralClassify.BloodDiamond]+1);
			luckySpriteName = string.Empty + MineralClassify.BloodDiamond;
			luckyCount = 1;
			break;
		case 8://gloves3
			GameData.savePropCount((int)PropsClassify.Gloves,2,GameData.GlovesCP[0,2]+1,true);
			luckySpriteName = string.Empty+PropsClassify.Gloves + 3;
			luckyCount = 1;
			break;
		case 9://g3
			GameData.savePropCount((int)PropsClassify.Grenade,2,GameData.GrenadeCP[0,2]+5,true);
			luckySpriteName = string.Empty+PropsClassify.Grenade + 3;
			luckyCount = 5;
			break;
		case 10://m1
			GameData.savePropCount((int)PropsClassify.Medical,0,GameData.MedicalCP[0,0]+5,true);
			luckySpriteName = string.Empty+PropsClassify.Medical + 1;
			luckyCount = 5;
			break;
		case 11://a2
			GameData.savePropCount((int)PropsClassify.Armor,1,GameData.ArmorCP[0,1]+1,true);
			luckySpriteName = string.Empty+PropsClassify.Armor + 2;
			luckyCount = 1;
			break;
		case 12://d1
			GameData.savePropCount((int)PropsClassify.Decoy,0,GameData.DecoyCP[0,0]+1,true);
			luckySpriteName = string.Empty+PropsClassify.Decoy + 1;
			luckyCount = 1;
			break;
		}
		updateLuckySpinner ();
	} 

	/// <summary>
	/// While the result dialog is open, only OKBtn is handled. Otherwise the back button and the
	/// three purchase buttons are handled.
	/// </summary>
	public void LuckySpinnerBtnResponse(string btnname){
		// lucky dialog is active?
		if (luckyDlgObj.active){
			if ("OKBtn".Equals(btnname)){
				luckyDlgObj.SetActiveRecursively(false);
				// luckySpinnerCount holds the spins still owed. For example, BXBtn2 spins once at
				// once and queues 4 more, for 5 spins in total for 800 coins.
				if (luckySpinnerCount>0){//If there is still a prize, press Ok automatically to start rotation.
					StartLuckyBox();
					luckySpinnerCount --;
					btnEnable = false; // press ok btn nolonger clickable
				}
			}
		}else{
			if ("BackBtn".Equals(btnname)){
				// btnEnable stays false from purchase until the last dialog appears, so the player
				// cannot leave mid-spin.
				if(btnEnable){
					// Restores the state saved by ShowLuckySpinner and returns to the store. When
					// the spinner was opened from the compose screen, it also reopens the compose
					// view for the selected weapon.
					GameData.gameState=preState;
					luckySpinnerObj.SetActiveRecursively(false);
					Messenger<GameState>.Broadcast("ShowStore",GameState.GAMESWITCHWEAPONS);
					if (preState == GameState.GAMECOMPOSE){
						Messenger<int>.Broadcast("ShowCompose",StoreC.curSelectWP);
					}
				}
			}else if ("BXBtn1".Equals(btnname)){
				if (bFinish){
				//250
					if (GameData.coinCount<250){
						Messenger<string>.Broadcast("showMsg",GameData.noCoins1);
						return;
					}
					// Coins are deducted and the labels refreshed before the spin starts, so the
					// shown balance already reflects the cost.
					luckySpinnerCount=0;
					btnEnable = false;
					GameData.saveCoinCount(GameData.coinCount-250);
					updateLuckySpinner();
					StartLuckyBox();
				}
			}else if ("BXBtn2".Equals(btnname)){
				if (bFinish){
					//800
					if (GameData.coinCount<800){
						Messenger<string>.Broadcast("showMsg",GameData.noCoins1);
						return;
					}
					luckySpinnerCount=4;
					btnEnable = false;
					GameData.saveCoinCount(GameData.coinCount-800);
					updateLuckySpinner();
					StartLuckyBox();
				}
			}else if ("BXBtn3".Equals(btnname)){
				if (bFinish){
					//2000
					if (GameData.coinCount<2000){
						Messenger<string>.Broadcast("showMsg",GameData.noCoins1);
						return;
					}
					luckySpinnerCount=10;
					btnEnable = false;
					GameData.saveCoinCount(GameData.coinCount-2000);
					updateLuckySpinner();
					StartLuckyBox();
				}
			}
		}
	}
	public void ShowLuckySpinner(){
		// Saves the current state before switching, so that BackBtn can return to it.
		preState = GameData.gameState;
		GameData.gameState=GameState.GAMELUCKYSPINNER;
		luckySpinnerObj.SetActiveRecursively(true);			
		updateLuckySpinner ();
		bFinish=true;		
	}
	public void updateLuckySpinner(){
		// Label i shows mineralCount[i] for i = 0..6, so oreLabel needs at least 7 entries.
		oreLabel[0].text = string.Empty+GameData.mineralCount[0];
		oreLabel[1].text = string.Empty+GameData.mineralCount[1];
		oreLabel[2].text = string.Empty+GameData.mineralCount[2];
		oreLabel[3].text = string.Empty+GameData.mineralCount[3];
		oreLabel[4].text = string.Empty+GameData.mineralCount[4];
		oreLabel[5].text = string.Empty+GameData.mineralCount[5];
		oreLabel[6].text = string.Empty+GameData.mineralCount[6];
		coins.text = string.Empty+GameData.coinCount;
	}

	public void ShowLuckyDlg(){
		luckyDlgObj.SetActiveRecursively(true);
		luckyCountText.text = "X"+luckyCount;
		luckyObj.spriteName = luckySpriteName;
		btnEnable = true;
		bFinish = true;
	}
}
