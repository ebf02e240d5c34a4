/*
 * Runs one enemy gangster each frame: Update skips paused frames, DoPlay picks and plays an
 * animation variant for the current state, and DoAi moves the gangster with a NavMeshAgent and
 * switches its state. Static counters shared by all gangsters limit how many hold the Fighting,
 * RandomWalk and Hide roles at once, and MixedModeManager sets those limits. Line-of-sight casts
 * from the head to a shared "towardto" transform decide when to fight or search. Fighting fires on
 * a fixed interval until the clip is empty, then Reload waits for ReloadComplete. ApplyDamage and
 * Killed lower health and, at zero, pay rewards and may start the next wave or the win.
 */
using UnityEngine;

public class GangsterCS : MonoBehaviour {
	
	CharacterController cc;
	
	public GameObject fireEffect;
	ParticleSystem fireEffectParticleSystem;
	
	public GangsterStateCS gState = GangsterStateCS.Idle;
	public IDLECS gIdle = IDLECS.None;
	public FIGHTINGCS gFighting = FIGHTINGCS.None;
	DIECS gDie = DIECS.None;
	public RELOADCS gReload = RELOADCS.None;
	public FINDINGPLAYERCS gFindingPlayer = FINDINGPLAYERCS.None;
	public READYFIGHTCS gReadyFight = READYFIGHTCS.None;
	public HIDECS gHide = HIDECS.None;
	public RANDOMWALKCS gRandomWalk = RANDOMWALKCS.None;
	public GameObject bfObj;
	
	NavMeshAgent man;
	Transform moveTarget = null;
	Transform hideTarget = null;
	Transform randomWalkTarget = null;
	
	/// <summary>
	/// Static, so every gangster shares the same spawn and hide points for the current map.
	/// </summary>
	public static GameObject[] gangsterPoints = null;
	public static GameObject[] hidePoints = null;
	
	float gBlood = 100f;
	float defense = 1f;
	
	float attackforce = 3f;
	float hitPlayRandom = 0.5f;
	
	int rewardCoins = 0;
	
	public static GameObject playerObj = null;
	/// <summary>
	/// startTime and TIMELONG time the current finding or fighting phase; a startTime of 0 means no
	/// timer is running.
	/// </summary>
	float startTime = 0f;
	
	float TIMELONG = 10.5f;
	
	float beginShootTime = 0f;
	float shootTimeInterval = 0.11f;
	float bulletsPerClip = 30f;
	float clipSize = 30f;
	
	/// <summary>
	/// Role limits (set by MixedModeManager) and the matching occupancy counts, shared by all
	/// gangsters.
	/// </summary>
	public static int fightingGCount = 0;
	public static int randomWalkGCount = 0;
	public static int hideGCount = 0;
	
	public static int hasFightingGCount = 0;
	public static int hasRandomWalkGCount = 0;
	public static int hasHideGCount = 0;
	
	float intervalShootingTime = 30f;
	
	/// <summary>
	/// Shared aim and sight point, found by the name "towardto" the first time it is needed.
	/// </summary>
	public static Transform towardPlayer = null;
	
	float DoPlayTime = 0;
	float DoNavTime = 0;
	
	public Transform headobj;
	public Transform gBody;
	
	bool bUseMoveTarget = true;
	
	bool bAk47 = false;
	public GameObject ak47Obj;
	public GameObject m4Obj;
	
	int findingPlayerCount = 0;
	
	/// <summary>
	/// Derives this gangster's difficulty from MixedModeManager.ai, cut to an int. For ai = 0:
	/// defense 0.3, attackforce 4, moveFight and hitPlayRandom at their floors (0.1 and 0.3), and
	/// rewardCoins = (int)(16 / 0.3) = 53. From ai = 10 up, defense stays at its 0.2 floor.
	/// </summary>
	void Start() {
		cc = GetComponent<CharacterController>();
		fireEffectParticleSystem = fireEffect.GetComponent<ParticleSystem>();
		
		bulletsPerClip = clipSize;
		// Only the first gangster searches by tag, and later ones reuse the static arrays.
		if (gangsterPoints == null) {
			gangsterPoints = GameObject.FindGameObjectsWithTag("GangstersPoint"+GameData.curMap);
		}
		if (hidePoints == null) {
			hidePoints = GameObject.FindGameObjectsWithTag("GangstersHidePoint"+GameData.curMap);
		}
		man = GetComponent<NavMeshAgent>();
		
		int mixedIntelligent = (int)MixedModeManager.ai;
		
		float df = 0.3f - mixedIntelligent*0.01f;
		if (df < 0.2f) {
			df = 0.2f;
		}
		
		defense = df;
		
		
		moveFight = mixedIntelligent*0.02f + 0.1f;
		if (moveFight > 0.5f) {
			moveFight = 0.5f;
		}
		moveFight = Random.Range(0.1f, moveFight);
		
		moveToMoveFight = mixedIntelligent*0.05f + 0.1f;
		if (moveToMoveFight >= 0.8f) {
			moveToMoveFight = 0.8f;
		}
		moveToMoveFight = Random.Range(0.1f, moveToMoveFight);
		
		attackforce = mixedIntelligent*0.15f + 4f;
		if (attackforce > 45f) {
			attackforce = 45f;
		}
		
		hitPlayRandom = 0.3f + mixedIntelligent*0.005f;
		if (hitPlayRandom > 0.8f) {
			hitPlayRandom = 0.8f;
		}
		hitPlayRandom = Random.Range(0.3f, hitPlayRandom);
		
		rewardCoins = (int)(16.0f / defense);
		
		// The integer Random.Range excludes its upper bound, so iak is 0 or 1. bAk47 also picks
		// the animation suffix and the shot and clip sounds.
		var iak = Random.Range(0, 2);
		if (iak == 0) {
			bAk47 = false;
			ak47Obj.SetActiveRecursively(false);
			m4Obj.SetActiveRecursively(true);
		} else {
			bAk47 = true;
			ak47Obj.SetActiveRecursively(true);
			m4Obj.SetActiveRecursively(false);
		}
	}
	
	void Update () {
		if (GameData.gameState == GameState.GAMEPAUSE 
			|| GameData.gameState == GameState.GAMENOCOINS) {
			return;
		}
		// After a loss, every living gangster is forced back into RandomWalk on each frame, and
		// one that has just turned to fight goes back to the random-walk count.
		if (Player.bGameOver && !GameOverC.bWin && gState != GangsterStateCS.Die) {
			if (gState == GangsterStateCS.Fighting) {
				hasFightingGCount--;
				hasRandomWalkGCount++;
			}
			gState = GangsterStateCS.RandomWalk;
		}
		// DoPlay runs before DoAi, so a state change made by DoAi shows in the animation on the
		// next frame.
		DoPlay();
		DoAi();
	}
	
	void DoAi() {
		// Draws from the spawn points or the hide points with equal odds. walk_shoot, run_shoot
		// and FindingPlayer use this target.
		if (!moveTarget) {
			GameObject mt = null;
			if (Random.value > 0.5f) {
				mt = gangsterPoints[Random.Range(0, gangsterPoints.Length)];
			} else {
				mt = hidePoints[Random.Range(0, hidePoints.Length)];
			}
			if (mt) {
				moveTarget = mt.transform;
			}
		}
		// The hasX counts are gangsters currently in a role, and the X counts are the targets.
		// Fighting is filled first and may take Idle or ReadyFight gangsters, while the other
		// roles take only Idle ones. A gangster gets at most one role per frame, and a ReadyFight
		// one leaves the hide count.
		if (hasFightingGCount < fightingGCount) {
			if (gState == GangsterStateCS.Idle || gState == GangsterStateCS.ReadyFight) {
				if (gState == GangsterStateCS.ReadyFight) {
					hasHideGCount--;
				}
				gState = GangsterStateCS.Fighting;
				hasFightingGCount++;
			}
		} else if (hasRandomWalkGCount < randomWalkGCount && gState == GangsterStateCS.Idle) {
			gState = GangsterStateCS.RandomWalk;
			hasRandomWalkGCount++;
		} else if (hasHideGCount < hideGCount && gState == GangsterStateCS.Idle) {
			gState = GangsterStateCS.Hide;
			hasHideGCount++;
		}
		
		switch (gState) {
			case GangsterStateCS.Idle:
				DoIdleAi();
			break;
			case GangsterStateCS.Fighting:
				DoFightingAi();
			break;
			case GangsterStateCS.Hide:
				DoHideAi();
			break;
			case GangsterStateCS.ReadyFight:
				DoReadyFightAi();
			break;
			case GangsterStateCS.FindingPlayer:
				DoFindingPlayerAi();
			break;
			case GangsterStateCS.RandomWalk:
				DoRandomWalkAi();
			break;
		}
		
		// Turning is off while fighting, so the agent does not rotate the body; TowardPlayer aims
		// it instead.
		if (man != null) {
			if (gState == GangsterStateCS.Fighting) {
				man.angularSpeed = 0f;
			} else {
				man.angularSpeed = 360;
			}
		}
	}
	
	/// <summary>
	/// Searches in random 3–5 s spells. While bUseMoveTarget holds and fewer than three spells have
	/// ended, the gangster heads for moveTarget, and after that it heads straight for the player
	/// object.
	/// </summary>
	void DoFindingPlayerAi() {
		if (!playerObj) {
			playerObj = GameObject.Find("_Player");
		}
		if (startTime == 0) {
			startTime = Time.time;
			TIMELONG = Random.Range(3f, 5f);
		}
		
		if (Time.time - startTime >= TIMELONG) {
			moveTarget = null;
			startTime = 0;
			findingPlayerCount++;
			// preGpos is still last frame's position here. If it is equal, the gangster is stuck,
			// so the count resets and a fresh moveTarget is drawn.
			if (preGpos.Equals(transform.position)) {
				bUseMoveTarget = true;
				moveTarget = null;
				startTime = 0;
				findingPlayerCount = 0;
			}
		}
		preGpos = transform.position;
		
		switch (gFindingPlayer) {
			case FINDINGPLAYERCS.run:
				if (bUseMoveTarget && findingPlayerCount < 3) {
					if (moveTarget) {
						man.SetDestination(moveTarget.position);
					}
				} else if (playerObj) {
					man.SetDestination(playerObj.transform.position);
				}
				man.speed = 3.5f;
				// On sight it goes back to Fighting with gFighting at None, so DoPlay draws a new
				// fighting mode.
				if (FindPlayer()) {
					gState = GangsterStateCS.Fighting;
					gFighting = FIGHTINGCS.None;
					findingPlayerCount = 0;
				}
			break;
			case FINDINGPLAYERCS.walk:
				if (bUseMoveTarget && findingPlayerCount < 3) {
					if (moveTarget) {
						man.SetDestination(moveTarget.position);
					}
				} else if (playerObj) {
					man.SetDestination(playerObj.transform.position);
				}
				man.speed = 1.7f;
				if (FindPlayer()) {
					gState = GangsterStateCS.Fighting;
					gFighting = FIGHTINGCS.None;
					findingPlayerCount = 0;
				}
			break;
		}
	}
	
	/// <summary>
	/// Walks or runs to a random hide point. On arrival it becomes ReadyFight and keeps its hide
	/// slot.
	/// </summary>
	void DoHideAi() {
		if (!hideTarget) {
			hideTarget = hidePoints[Random.Range(0, hidePoints.Length)].transform;
		}
		man.SetDestination(hideTarget.position);
		
		if (gHide == HIDECS.run) {
			man.speed = 3.5f;
		} else {
			man.speed = 1.7f;
		}
		
		if (Distance2Pos(transform.position, man.destination) <= reachTargetDistance ) {
			gState = GangsterStateCS.ReadyFight;
			hideTarget = null;
		}
		
		if (FindPlayer()) {
			Vector3 fwd = transform.TransformDirection (Vector3.forward);  
			Vector3 tovector = towardPlayer.position - transform.position;  
			// A positive dot product means the player is in front of the gangster. Only then does
			// it fight, moving its slot from the hide count to the fighting count.
			if (Vector3.Dot (fwd, tovector) > 0) {  
				gState = GangsterStateCS.Fighting;
				hasFightingGCount++;
				hasHideGCount--;
			}
		}
	}
	
	/// <summary>
	/// Wanders without end: on arrival it clears the target, so the next frame draws a new point.
	/// </summary>
	void DoRandomWalkAi() {
		if (!randomWalkTarget) {
			GameObject rWalkObj = null;
			if (Random.value > 0.5f) {
				rWalkObj = gangsterPoints[Random.Range(0, gangsterPoints.Length)];
			} else {
				rWalkObj = hidePoints[Random.Range(0, hidePoints.Length)];
			}
			
			randomWalkTarget = rWalkObj.transform;
		}
		man.SetDestination(randomWalkTarget.position);
		
		if (gRandomWalk == RANDOMWALKCS.run) {
			man.speed = 3.5f;
		} else {
			man.speed = 1.7f;
		}
		
		// Distance is measured on the ground plane, so a height difference at the point cannot
		// stop the gangster from arriving.
		if (Distance2Pos(transform.position, man.destination) <= reachTargetDistance ) {
			randomWalkTarget = null;
		}
		
		if (FindPlayer()) {
			Vector3 fwd = transform.TransformDirection (Vector3.forward);  
			Vector3 tovector = towardPlayer.position - transform.position;  
			if (Vector3.Dot (fwd, tovector) > 0) {  
				gState = GangsterStateCS.Fighting;
				hasFightingGCount++;
				hasRandomWalkGCount--;
			}
		}
	}
	
	/// <summary>
	/// Holds position at the hide point until the player shows up in front.
	/// </summary>
	void DoReadyFightAi() {
		man.Stop();
		
		if (FindPlayer()) {
			Vector3 fwd = transform.TransformDirection (Vector3.forward);  
			Vector3 tovector = towardPlayer.position - transform.position;  
			if (Vector3.Dot (fwd, tovector) > 0) {  
				gState = GangsterStateCS.Fighting;
				hasFightingGCount++;
				hasHideGCount--;
			}
		}
	}
	
	/// <summary>
	/// walk_shoot and run_shoot advance on moveTarget while shooting. The other modes stand still
	/// for a random hold, then reset to None so DoPlay draws the next mode. ShootGun runs in every
	/// mode.
	/// </summary>
	void DoFightingAi() {
		switch (gFighting) {
			case FIGHTINGCS.walk_shoot:
			case FIGHTINGCS.run_shoot:
				// moveTarget is set again at the top of DoAi whenever it is null, so it is present
				// here.
				man.SetDestination(moveTarget.position);
				if (gFighting == FIGHTINGCS.walk_shoot) {
					man.speed = 1.8f;
				} else {
					man.speed = 3.5f;
				}
				if (Distance2Pos(transform.position, man.destination) <= reachTargetDistance ) {
					// On arrival, switches to a stationary shooting mode for 5.1–10.1 s. Setting
					// startTime here keeps the default branch from drawing a new hold time.
					gFighting = (FIGHTINGCS)Random.Range((int)FIGHTINGCS.shoot, (int)FIGHTINGCS.crouch_shoot+1);
					moveTarget = null;
					startTime = Time.time;
					TIMELONG = Random.Range(5.1f, 10.1f);
				}
			break;
			default:
				man.Stop();
				if (startTime == 0) {
					startTime = Time.time;
					TIMELONG = Random.Range(5.5f, 10.5f);
				}
				if (Time.time - startTime >= TIMELONG) {
					gFighting = FIGHTINGCS.None;
					startTime = 0;
				}
			break;
		}
		
		ShootGun();
	}
	
	/// <summary>
	/// A gangster that sees the player while facing it fights. One facing away fights on a draw of
	/// 5–9 and hides on 0–4.
	/// </summary>
	void DoIdleAi() {
		if (FindPlayer()) {
			Vector3 fwd = transform.TransformDirection (Vector3.forward);  
			Vector3 tovector = towardPlayer.position - transform.position;  
			if (Vector3.Dot (fwd, tovector) > 0) {  
				gState = GangsterStateCS.Fighting;
				hasFightingGCount++;
			} else {
				int iR = Random.Range(0, 10);
				if (iR >= 5) {
					gState = GangsterStateCS.Fighting;
					hasFightingGCount++;
				} else {
					gState = GangsterStateCS.Hide;
					hasHideGCount++;
				}
			}
		}
	}
	
	/// <summary>
	/// Draws a variant the first time a state's field is None. The integer Random.Range excludes
	/// its upper bound, hence the +1 that lets the last named value be drawn. The draw depends on
	/// the enum values between the bounds being contiguous.
	/// </summary>
	void DoPlay() {
		switch (gState) {
			case GangsterStateCS.Idle:
				if (gIdle == IDLECS.None) {
					gIdle = (IDLECS)Random.Range((int)IDLECS.idle, (int)IDLECS.crouch_idle+1);
				}
				PlayAnim(""+gIdle);
			break;
			case GangsterStateCS.Fighting:
				if (gFighting == FIGHTINGCS.None) {
					gFighting = (FIGHTINGCS)Random.Range((int)FIGHTINGCS.run_shoot, (int)FIGHTINGCS.crouch_shoot+1);
				}
				PlayAnim(""+gFighting);
			break;
			case GangsterStateCS.Reload:
				// The reload animation follows the fighting mode: moving modes reload on the run,
				// and crouching reloads crouched.
				switch (gFighting) {
				case FIGHTINGCS.walk_shoot:
				case FIGHTINGCS.run_shoot:
					gReload = RELOADCS.run_reload;
				break;
				case FIGHTINGCS.shoot:
					gReload = RELOADCS.stand_reload;
				break;
				case FIGHTINGCS.crouch_shoot:
					gReload = RELOADCS.crouch_reload;
				break;
				default:
					gReload = RELOADCS.stand_reload;
				break;
				}
				PlayAnim(""+gReload);
			break;
			case GangsterStateCS.Die:
				// The death animation is drawn and sent once, and later frames send nothing.
				if (gDie == DIECS.None) {
					gDie = (DIECS)Random.Range((int)DIECS.death_crouch, (int)DIECS.death3+1);
					PlayAnim(""+gDie);
				}
			break;
			case GangsterStateCS.ReadyFight:
				if (gReadyFight == READYFIGHTCS.None) {
					gReadyFight = (READYFIGHTCS)Random.Range((int)READYFIGHTCS.idle, (int)READYFIGHTCS.crouch_idle+1);
				}
				PlayAnim(""+gReadyFight);
			break;
			case GangsterStateCS.Hide:
				if (gHide ==HIDECS.None) {
					gHide = (HIDECS)Random.Range((int)HIDECS.walk, (int)HIDECS.run+1);
				}
				PlayAnim(""+gHide);
			break;
			case GangsterStateCS.FindingPlayer:
				if (gFindingPlayer == FINDINGPLAYERCS.None) {
					gFindingPlayer = (FINDINGPLAYERCS)Random.Range((int)FINDINGPLAYERCS.walk, (int)FINDINGPLAYERCS.run+1);
				}
				PlayAnim(""+gFindingPlayer);
			break;
			case GangsterStateCS.RandomWalk:
				if (gRandomWalk == RANDOMWALKCS.None) {
					gRandomWalk = (RANDOMWALKCS)Random.Range((int)RANDOMWALKCS.walk, (int)RANDOMWALKCS.run+1);
				}
				PlayAnim(""+gRandomWalk);
			break;
		}
	}
	
	string prePlayAnimName = string.Empty;
	/// <summary>
	/// Sends nothing when the name equals the last one sent, so an animation restarts only when it
	/// changes. M4 carriers get the "_m" variant, while death always uses the plain name.
	/// </summary>
	void PlayAnim(string name) {
		if (prePlayAnimName.Equals(name)) {
			return;
		}
		prePlayAnimName = name;
		
		if (bAk47 || gState == GangsterStateCS.Die) {
			SendMessage("playAnimByName", name, SendMessageOptions.DontRequireReceiver);
		} else {
			SendMessage("playAnimByName", name+"_m", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Shares prePlayAnimName with PlayAnim, and sends the name without the M4 suffix.
	/// </summary>
	void PlayFindPlayer() {
		if (prePlayAnimName.Equals(""+gFindingPlayer)) {
			return;
		}
		prePlayAnimName = ""+gFindingPlayer;
		
		if (gFindingPlayer != FINDINGPLAYERCS.None) {
			SendMessage("playAnimByName", ""+gFindingPlayer, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void PlayRandomWalk() {
		if (prePlayAnimName.Equals(""+gRandomWalk)) {
			return;
		}
		prePlayAnimName = ""+gRandomWalk;
		
		if (gRandomWalk != RANDOMWALKCS.None) {
			SendMessage("playAnimByName", ""+gRandomWalk, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	/// <summary>
	/// Static, so each gangster's Start overwrites the values that all gangsters share.
	/// </summary>
	static float moveFight = 0.3f;
	static float moveToMoveFight = 0.15f;
	
	static float reachTargetDistance = 1.2f;//成功到达目的地判定距离
	
	/// <summary>
	/// Ignores height: from (0,0,0) to (1,5,0) this gives 1.
	/// </summary>
	float Distance2Pos(Vector3 pos1, Vector3 pos2) {
		pos1.y = pos2.y = 0;
		return Vector3.Distance(pos1, pos2);
	}
	
	/// <summary>
	/// Fires at most once every shootTimeInterval (0.11 s, about 9 shots a second). A shot needs
	/// clear sight (FindPlayer2) and a body that has finished turning (TowardPlayer returns false).
	/// </summary>
	void ShootGun() {
		if (beginShootTime == 0) {
			beginShootTime = Time.time;
		}
		
		if (Time.time - beginShootTime >= shootTimeInterval) {
			if (!FindPlayer2()) {
				return;
			}
			if (TowardPlayer()) {
				return;
			}
			fireEffectParticleSystem.Play();
			
			if (!playerObj) {
				playerObj = GameObject.Find("_Player");
			}
			// Random.value lies in 0..1, so with hitPlayRandom 0.3 about 3 shots in 10 deal
			// damage.
			if (Random.value <= hitPlayRandom && playerObj) {
				playerObj.SendMessage("ApplyDamage", attackforce, SendMessageOptions.DontRequireReceiver);
			}
			
			bulletsPerClip--;
			beginShootTime = Time.time;
			
			if (bAk47) {
				SendMessage("AK47ShootSound");
			} else {
				SendMessage("M4a1ShootSound");
			}
		}
		// Checked on every call: a 30-round clip empties after about 3.3 s of firing, and then
		// Reload lasts until ReloadComplete refills it.
		if (bulletsPerClip <= 0f) {
			gState = GangsterStateCS.Reload;
			beginShootTime = 0;
			if (bAk47) {
				SendMessage("AK47ClipSound");
			} else {
				SendMessage("M4a1ClipSound");
			}
		}
	}
	
	/// <summary>
	/// Each frame turns part of the way toward the player (Slerp with t = 5 × deltaTime). Returns
	/// true while the yaw still moves by more than 0.1 degree, which blocks firing.
	/// </summary>
	bool TowardPlayer() {
		if (!towardPlayer) {
			towardPlayer = GameObject.Find("towardto").transform;
		}
		var target = Quaternion.LookRotation(towardPlayer.position - transform.position, Vector3.up);
		Vector3 rotationChange;
		rotationChange = transform.rotation.eulerAngles;
		
		transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * 5f);
		rotationChange -= transform.rotation.eulerAngles;
		
		
		if (Mathf.Abs(rotationChange.y) > 0.1f) {
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Works like FindPlayer, but a blocked line also sends the gangster into FindingPlayer. Away
	/// from map 3 it always chases the player directly. On map 3, Random.Range(1, 100) gives 1–99,
	/// so with terroristsIntelligent 20 the gangster chases directly on 70 of 99 values.
	/// </summary>
	bool FindPlayer2() {
		if (!towardPlayer) {
			towardPlayer = GameObject.Find("towardto").transform;
		}
		var target = towardPlayer.position;
		RaycastHit hit;
		if (Physics.Linecast(headobj.position, target, out hit, layerMask)) {
			if (hit.collider.gameObject.name != "_Player") {
				gState = GangsterStateCS.FindingPlayer;
				if (GameData.curMap != 3) {
					bUseMoveTarget = false;
				} else if (Random.Range(1, 100) <= (GameData.terroristsIntelligent + 50f)) {
					bUseMoveTarget = false;
				} else {
					bUseMoveTarget = true;
				}
				return false;
			}
			return true;
		}
		return true;
	}
	
	/// <summary>
	/// Clear sight means the line from headobj to towardPlayer hits nothing on layerMask, or its
	/// first hit is the object named "_Player".
	/// </summary>
	bool FindPlayer() {
		if (!towardPlayer) {
			towardPlayer = GameObject.Find("towardto").transform;
		}
		var target = towardPlayer.position;
		RaycastHit hit;
		if (Physics.Linecast(headobj.position, target, out hit, layerMask)) {
			if (hit.collider.gameObject.name != "_Player") {
				return false;
			}
			return true;
		}
		return true;
	}
	
	/// <summary>
	/// Refills the clip and resumes fighting, unless the gangster has died in the meantime.
	/// </summary>
	void ReloadComplete() {
		if (gState != GangsterStateCS.Die) {
			bulletsPerClip = clipSize;
			gState = GangsterStateCS.Fighting;
		}
	}
	
	/// <summary>
	/// Any hit on a living gangster forces it into Fighting, moving its slot out of the hide or
	/// random-walk count before the damage is applied.
	/// </summary>
	public void ApplyDamage(bool bHitHead) {
		if (gState != GangsterStateCS.Die) {
			if(gState != GangsterStateCS.Fighting) {
				if (gState == GangsterStateCS.Hide || gState == GangsterStateCS.ReadyFight) {
					hasHideGCount--;
				} else if (gState == GangsterStateCS.RandomWalk) {
					hasRandomWalkGCount--;
				}
				hasFightingGCount++;
				gState = GangsterStateCS.Fighting;
			}
			Killed(bHitHead);
		}
	}
		
	/// <summary>
	/// Damage is gun power times defense, doubled for a headshot. With power 50 and defense 0.3, a
	/// body hit takes 15 and a head hit takes 30, so 100 health lasts 7 body shots or 4 head shots.
	/// </summary>
	public void Killed(bool bHitHead) {
		if (bHitHead) {
			gBlood -= (2f * GameData.gunsAttackPower[GameData.curSelectedGun] * defense);
		} else {
			gBlood -= (GameData.gunsAttackPower[GameData.curSelectedGun] * defense);
		}
			
		if (gBlood > 0) {
			// Passes remaining health as a fraction from 0 to 1.
			Messenger<float>.Broadcast("showEnemyBlood", 0.01f*gBlood);	
			Messenger.Broadcast("PlayHit");
			return;
		}
		
		MixedModeManager.killedCount ++;
		gBlood = 0;
		if (bHitHead) {
			// A headshot kill pays 1.5 times the reward, so 53 becomes 79.
			rewardCoins = (int)(1.5f * rewardCoins);
			Messenger.Broadcast("ShowHeadShot");
			MixedModeManager.headshots ++;
			Messenger.Broadcast("PlayNiceSound");
		}
		Messenger<float>.Broadcast("showEnemyBlood", 0f);
		
		
		// The new tag drops this gangster from the "Gangsters" search below, so that search finds
		// only living ones.
		gameObject.tag = "GangstersDeath";
		man.Stop();
		if (gState == GangsterStateCS.Fighting || gState == GangsterStateCS.Reload) {
			hasFightingGCount--;
		}
		gState = GangsterStateCS.Die;
		MixedModeManager.totalRewardCoins += rewardCoins;
		
		// Removes the agent after stopping it, so the body no longer moves.
		NavMeshAgent navMesh = GetComponent("NavMeshAgent") as NavMeshAgent;
		if (navMesh) {
			Destroy(navMesh);
		}

		Messenger.Broadcast("PlayGDie");
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Gangsters");
		// When the last gangster dies, a met kill quota wins the game; otherwise MixedModeManager
		// is asked for the next wave.
		if(gos.Length == 0) {
			if (MixedModeManager.killedCount >= MixedModeManager.needKillCount) {
				Player.bGameOver = true;
				GameOverC.bWin = true;
				Messenger.Broadcast("showGameOver");
				Messenger.Broadcast("updatePlayData");
			} else {
				Messenger.Broadcast("CreateGangstersExOnMixedMode");	
			}
		}
	}
	
	
	
	
	public LayerMask layerMask;
	/// <summary>
	/// Clears only the occupancy counts, not the role limits.
	/// </summary>
	public static void ResetGangster() {
		hasFightingGCount = 0;
		hasHideGCount = 0;
		hasRandomWalkGCount = 0;
	}
	
	/// <summary>
	/// Last frame's position, used by DoFindingPlayerAi to notice a gangster that is not moving.
	/// </summary>
	Vector3 preGpos = Vector3.zero;
	
}
