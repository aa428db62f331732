/*
 * Runs a worker unit that either fights like the other units or mines gold. It is a standalone
 * MonoBehaviour that reads its speed and damage from the user's JSON data. Update picks one state
 * each frame, in the order attack, idle, move, and uses the flags on its CharacterStatus. The
 * trigger callbacks set those flags. On entering a GoldMine, isPioneering is set, which keeps the
 * attack state alive with no enemies listed. The animation-driven Attack then adds gold rather
 * than dealing damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class FarmerController : MonoBehaviour {

	//Detect object attack
	public GameObject[] arrBodyParts;

	public float fSpeed;
	public float fDame;

	//for mining minerals
	public GameObject Mineral ;

	private AudioSource[] thisAudio;
	private AudioSource audioAttack;	
	private List<GameObject> lstEnemyAttacking;
	/// <summary>
	/// While true, Attack earns gold from goldMine, and Update keeps attacking even when
	/// lstEnemyAttacking is empty.
	/// </summary>
	private bool isPioneering;

	private JSONObject jsonUser;
	private JSONObject jsonCharacterInfo;
	private JSONObject jsonThisSoldierInfo;
	//for miming minerals
	private GameObject goldMine;

	/// <summary>
	/// Components
	/// </summary>
	private Transform thisGameObjectTransform;
	private CharacterStatus scriptStatus;
	private Transform childRange;
	/// <summary>
	/// Looks up this unit's record as jsonUser["CharacterInfo"][name]. The name comes from
	/// GetObjectName, so clones share their prefab's record.
	/// </summary>
	void Awake(){
		jsonUser = GamePlayManager.instance.jsonUser;
		jsonCharacterInfo = jsonUser ["CharacterInfo"];
		jsonThisSoldierInfo = jsonCharacterInfo [GetObjectName ()];

		thisAudio = gameObject.GetComponents<AudioSource> ();
		audioAttack = thisAudio [0];

		// Components
		thisGameObjectTransform = transform;
		scriptStatus = gameObject.GetComponent<CharacterStatus>();
		childRange = transform.FindChild ("range");
	}
	// Use this for initialization
	void OnEnable () {

		// Runs on every enable. A re-enabled object therefore starts with an empty list, no
		// mining, and stats reloaded from JSON.
		lstEnemyAttacking = new List<GameObject>();
		gameObject.GetComponent<CharacterStatus>().isAttack = false;
		fSpeed = jsonThisSoldierInfo ["Speed"].f;
		fDame = jsonThisSoldierInfo ["Dame"].f;
		isPioneering = false;
	}

	void Update () {
		// Once the match is won or lost, the unit only plays its win or idle animation; it no
		// longer moves or attacks.
		if (!GamePlayManager.instance.isWin && !GamePlayManager.instance.isLose) {
			// if this character dead
			if (gameObject.GetComponent<CharacterStatus>().isDead) {
				return;
			}

			if (gameObject.GetComponent<CharacterStatus>().isStuned) {
				return;
			}

			// if this character is attacking
			if (gameObject.GetComponent<CharacterStatus>().isAttack) {
				// Stale entries are removed first, so the empty-list check below counts only live
				// opponents.
				RemoveDeadEnemy ();
				/// if there are no enemies, exit
				if (lstEnemyAttacking.Count == 0 && !isPioneering) {
					gameObject.GetComponent<CharacterStatus>().isAttack = false;
				} else {
					// Checking the animator bool keeps AnimationAttack from being restarted every
					// frame.
					if (!gameObject.GetComponent<CharacterStatus>().anim.GetBool("isAttack")) {
						gameObject.GetComponent<CharacterStatus>().AnimationAttack();
					}
				}
			}
			//if this object is idle
			else if (gameObject.GetComponent<CharacterStatus>().isIdle) {
				if (!gameObject.GetComponent<CharacterStatus>().anim.GetBool("isIdle")) {
					gameObject.GetComponent<CharacterStatus>().AnimationIdle();
				}
			}
			// if this character is moving
			else if (gameObject.GetComponent<CharacterStatus>().isMove && !gameObject.GetComponent<CharacterStatus>().isIdle) {
				if (!gameObject.GetComponent<CharacterStatus>().anim.GetBool("isMove")) {
					gameObject.GetComponent<CharacterStatus>().AnimationMove();
				}
				Move ();
			}
		} else if (GamePlayManager.instance.isWin) {
			gameObject.GetComponent<CharacterStatus>().AnimationWin();
		} else if (GamePlayManager.instance.isLose) {
			gameObject.GetComponent<CharacterStatus>().AnimationIdle();
		}
	}


	/// <summary>
	/// Moves at fSpeed × 0.2 per second, or 75% of that when slowed. With fSpeed 10 that is 2 or
	/// 1.5 units per second.
	/// </summary>
	void Move(){
		if (gameObject.GetComponent<CharacterStatus>().isSlowed) {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}
	}



	/// <summary>
	/// Removes entries that share this object's tag (same side) and then inactive ones.
	/// Decrementing i after RemoveAt re-checks the index the next entry shifted into. For [A, B]
	/// with both removed, A goes at i = 0, i returns to 0, and B goes too.
	/// </summary>
	protected void RemoveDeadEnemy(){
		for (int i = 0; i < lstEnemyAttacking.Count; i++) {
			if (gameObject.tag == lstEnemyAttacking[i].tag) {
				lstEnemyAttacking.RemoveAt(i);
				i--;
			}
		}
		for (int i = 0; i < lstEnemyAttacking.Count; i++) {
			if (!lstEnemyAttacking[i].gameObject.activeInHierarchy) {
				lstEnemyAttacking.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Removes at most one entry per call: the first active unit with fHP of 0 or less.
	/// </summary>
	public void CheckEnemyDead(){
		for (int i = 0; i < lstEnemyAttacking.Count; i++) {
			if (lstEnemyAttacking [i] != null) {
				if (lstEnemyAttacking [i].activeInHierarchy && lstEnemyAttacking [i].GetComponent<CharacterStatus> () != null) {
					if (lstEnemyAttacking [i].GetComponent<CharacterStatus> ().fHP <= 0) {
						lstEnemyAttacking.RemoveAt (i);
						return;
					}
				}
			}
		}
	}


	void Attack(){
		if (isPioneering) {
			// Each Attack call while mining adds 2 gold and shows the mine's hit effect.
			GamePlayManager.instance.fGold = GamePlayManager.instance.fGold + 2f;
			goldMine.GetComponent<GoldMineController> ().DisplayHitEffect ();
			if (GamePlayManager.instance.isOnSound) {
				audioAttack.Play ();
			} else {
				if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}
			}
		} else {
			// Only the first active unit is damaged. Failing that, only the first base is damaged.
			// When neither exists, the list is cleared and isMove is set so Update walks the unit
			// again.
			for (int i = 0; i < lstEnemyAttacking.Count; i++) {
				if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].GetComponent<CharacterStatus> () != null) {
					lstEnemyAttacking [i].GetComponent<CharacterStatus> ().TakeDame (fDame);
					if (GamePlayManager.instance.isOnSound) {
						audioAttack.Play ();
					} else {
						if (audioAttack.isPlaying) {
							audioAttack.Stop ();
						}
					}
					return;
				}
			}
			for (int i = 0; i < lstEnemyAttacking.Count; i++) {
				if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].transform.parent.gameObject.GetComponent<BaseStatus> () != null) {
					lstEnemyAttacking [i].transform.parent.gameObject.GetComponent<BaseStatus> ().TakeDame (fDame, transform.position.y);
					if (GamePlayManager.instance.isOnSound) {
						audioAttack.Play ();
					} else {
						if (audioAttack.isPlaying) {
							audioAttack.Stop ();
						}
					}
					return;
				}
			}
			lstEnemyAttacking.Clear ();
			gameObject.GetComponent<CharacterStatus> ().isAttack = false;
			gameObject.GetComponent<CharacterStatus> ().isMove = true;
			gameObject.GetComponent<CharacterStatus> ().AnimationMove ();
		}
	}

	/// <summary>
	/// Strips the "(Clone)" style suffix. "Farmer(Clone)" gives "Farmer", and a name without "(" is
	/// returned unchanged.
	/// </summary>
	string GetObjectName(){
		//if the name object contain "(" or ")" -> get name before "("
		if (gameObject.name.Contains ("(")) {
			return gameObject.name.Substring (0, gameObject.name.IndexOf ("("));
		}
		return gameObject.name;
	}


	void OnTriggerEnter2D(Collider2D col){
		//return if gameobject not a character
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged") {
			return;
		}
		// Triggers are ignored until the unit has landed, both on entry and on exit.
		if (!scriptStatus.isLanded) {
			return;
		}
		if (col.gameObject.tag == "GoldMine") {
			// Joining adds this farmer to the mine's lstFarmer at most once and switches it into
			// its mining attack state.
			if (col.gameObject.GetComponent<GoldMineController> ().lstFarmer.Count< 3) {
				if (!col.gameObject.GetComponent<GoldMineController> ().lstFarmer.Contains(gameObject)) col.gameObject.GetComponent<GoldMineController> ().lstFarmer.Add(gameObject);
				scriptStatus.isAttack = true;
				isPioneering = true;
				goldMine = col.gameObject;
			} else {
				int numberFarmer =0 ;
				// When the list already holds three, only the other active farmers count, so slots
				// of disabled farmers can be filled again; each farmer is listed once.
				for (int i=0; i < col.gameObject.GetComponent<GoldMineController> ().lstFarmer.Count; i++) {
					if (col.gameObject.GetComponent<GoldMineController> ().lstFarmer [i].activeInHierarchy && col.gameObject.GetComponent<GoldMineController> ().lstFarmer [i] != gameObject) {
						numberFarmer++;
					}
				}
				if (numberFarmer < 3) {
					if (!col.gameObject.GetComponent<GoldMineController> ().lstFarmer.Contains(gameObject)) col.gameObject.GetComponent<GoldMineController> ().lstFarmer.Add(gameObject);
					scriptStatus.isAttack = true;
					isPioneering = true;
					goldMine = col.gameObject;
				}
			}
		}
		//if is stun
		if (col.gameObject.tag == "stun" && gameObject.tag == "enemy") {
			scriptStatus.Stuned (5);
		}

		if ((col.gameObject.tag == "enemy" && childRange.gameObject.tag == "allyRange") || 
			col.gameObject.tag == "ally" && childRange.gameObject.tag == "enemyRange" || 
			col.gameObject.tag == "allyBase" && childRange.gameObject.tag == "enemyRange" || 
			col.gameObject.tag == "enemyBase" && childRange.gameObject.tag == "allyRange") {
			scriptStatus.isAttack = true;
			// Clearing isMove makes Update stop walking the unit.
			scriptStatus.isMove = false;
			if (!lstEnemyAttacking.Contains(col.gameObject)) {
				lstEnemyAttacking.Add(col.gameObject);
			}
			}
	}
	void OnTriggerExit2D(Collider2D col){
		//return if gameobject not a character
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged") {
			return;
		}
		if (!scriptStatus.isLanded) {
			return;
		}
		if ((col.gameObject.tag == "enemy" && childRange.gameObject.tag == "allyRange") || 
			col.gameObject.tag == "ally" && childRange.gameObject.tag == "enemyRange" || 
			col.gameObject.tag == "allyBase" && childRange.gameObject.tag == "enemyRange" || 
			col.gameObject.tag == "enemyBase" && childRange.gameObject.tag == "allyRange") {
			// Every pairing here, bases included, ends the attack and sets the unit moving. This
			// happens even if other entries remain in lstEnemyAttacking, and the list is left
			// unchanged.
			scriptStatus.isAttack = false;
			scriptStatus.isIdle = false;
			scriptStatus.isMove = true;
			}
	}

}
