/*
 * Drives a weapon's Animation clips for idle, draw, reload and firing, plus the bomb's pull-pin,
 * throw and deploy chain, and tells parent objects when firing may resume. Methods that start a
 * blocking clip clear bShoot. Update then waits until no clip is playing, sets it back and sends
 * setShoot true upward once. Reload and bomb steps are paced with Invoke timers, so later steps
 * run by themselves after the caller returns.
 */
using UnityEngine;

public class SniperAnim : MonoBehaviour {
	public GameObject gun;

	/// <summary>
	/// False while a clip that blocks firing runs; the Spas12ex2_2 reload keeps it true until its
	/// closing draw clears it.
	/// </summary>
	bool bShoot = true;
	
	float preShootTime;
	// Use this for initialization
	void Awake () {
		animation.Stop();
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!bShoot && !animation.isPlaying){
			bShoot = true;
			gameObject.SendMessageUpwards("setShoot",true);
		}
	}
	public void idle(){
		animation.CrossFade("idle");
	}
	
	public void reload(){
		if(GameData.curSelectedGun == (int)(GUNS.BOMB)){
			bShoot = false;
			return;
		}

		// Shell-by-shell reload: start_reload, four inserts 0.5 s apart, then draw at 2.5 s, whose
		// end restores firing.
		if(GameData.curSelectedGun == (int)(GUNS.Spas12ex2_2)){
			bShoot = true;

			m3StartReload();

			Invoke("m3Insert",0.5f);
			Invoke("m3Insert",1f);
			Invoke("m3Insert",1.5f);
			Invoke("m3Insert",2f);

			Invoke("draw",2.5f);

			return ;
		}

		bShoot = false;
		
		animation.Play("reload");
	}
	
	public void draw(){
		if(GameData.curSelectedGun == (int)(GUNS.BOMB)){
			DeployBomb();
			return ;
		}
		// The fire interval scales with the shoot1 clip length. For a 1 s clip, m4a1 gives 0.495
		// s, v_sfgun_cod_ok gives 0.11 s and other names give 0.22 s.
		if(name.Equals("m4a1")){
			Player.ShootingInterval = animation["shoot1"].clip.length*0.22f*2.25f;
		}else if(name.StartsWith("v_m249")){
			Player.ShootingInterval = 0.067f;
		}else if(name.StartsWith("v_sfgun_cod_ok")){
			Player.ShootingInterval = animation["shoot1"].clip.length*0.11f;
		}else{
			Player.ShootingInterval = animation["shoot1"].clip.length*0.22f;
		}

		bShoot = false;
		
		animation.Play("draw");

		if(GameData.curSelectedGun == (int)(GUNS.Spas12ex2_2)){
			SendMessageUpwards("BoltpullSound",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void shoot1(){
		if(GameData.curSelectedGun == (int)(GUNS.BOMB)){
			PullinBomb();
			return ;
		}

		bShoot = false;
		
		animation.Stop();
		animation["shoot1"].speed = 1.0f;
		animation.Play("shoot1");
	}
	
	public void shoot1Loop(){
	}
	
	public void shootFast(){
		if(animation.IsPlaying("shootfast")){
			return ;
		}
		animation["shootfast"].wrapMode = WrapMode.PingPong;
		animation["shootfast"].speed = 2.5f;
		animation.Play("shootfast");
	}
	
	public void shootEmpty(){
	}

	void PullinBomb(){
		animation["pullpin"].speed = 1.0f;
		animation.Play("pullpin");

		// Deploy starts 1.1 s after the pin pull (0.6 s plus 0.5 s), and its end re-enables firing
		// through Update.
		Invoke("throwBomb",0.6f);
	}

	void throwBomb(){
		animation["throw"].speed = 1.0f;
		animation.Play("throw");

		Invoke("DeployBomb",0.5f);
	}

	void DeployBomb(){
		bShoot = false;
		animation.Play("deploy");
	}

	public void BoltpullSound(){
	}

	public void m3StartReload(){
		animation.Play("start_reload"); 
	}

	public void m3Insert(){
		animation["insert"].speed = 2f;
		animation.Play("insert");

		SendMessageUpwards("InsertshellSound");
	}
}
