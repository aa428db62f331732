using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// lstEnemyAttacking holds same-side characters to heal. lstRealEnemy holds foes and bases to
/// attack.
/// </summary>
public class MedicController : CharacterControllerManager {
	//implements character logic for Medic

	public GameObject effect;										// game effects for damage and healing
	public GameObject effectHealing;
	private GameObject effect_1;
	private GameObject effectHealing_1;
	private bool isBlow;
	public List<GameObject> lstRealEnemy = new List<GameObject> ();					// list of entities to be attacked

	/// <summary>
	/// Animation calls are guarded by the animator bools so they are not restarted every frame.
	/// </summary>
	public void Update(){															// update gives state of character

		if (!GamePlayManager.instance.isWin && !GamePlayManager.instance.isLose) {			// unless the mission is over

			if (thisGameObjectScript.isDead) {									// death overrides all further commands
				return;
			}

			if (thisGameObjectScript.isStuned) {					
				return;												// frozen
			} else {
				if (thisGameObjectScript.isAttack) {								// character attack animation. if in range
					CheckEnemyDead ();
					// Attack mode ends only when both lists are empty, letting the medic idle or
					// walk again.
					if (lstEnemyAttacking.Count == 0 && lstRealEnemy.Count == 0) {
						thisGameObjectScript.isAttack = false;
						return;
					}
					if (!thisGameObjectScript.anim.GetBool("isAttack")) {
						thisGameObjectScript.AnimationAttack();
					}

				} else if (thisGameObjectScript.isIdle) {

					if (!thisGameObjectScript.anim.GetBool("isIdle")) {
						thisGameObjectScript.AnimationIdle();
					}


				} else if (thisGameObjectScript.isMove && !thisGameObjectScript.isIdle) {			// animation + move moves the character for that frame

					if (!thisGameObjectScript.anim.GetBool("isMove")) {
						thisGameObjectScript.AnimationMove();
					}

					Move ();										// move command, kept separate from the animation update
				}
			}
		} else if (GamePlayManager.instance.isWin) {
			
			// On a win, allies play the win animation and everyone else idles. On a loss the roles
			// are reversed.
			if (tag == "ally") {				// win game characters celebrate
				thisGameObjectScript.AnimationWin ();
			} else {
				thisGameObjectScript.AnimationIdle ();
			}

		} else if (GamePlayManager.instance.isLose) {
			
			if (tag == "enemy") {				// loss. enemies celebrate
				thisGameObjectScript.AnimationWin ();
			} else {
				thisGameObjectScript.AnimationIdle ();
			}
		}

	}

	/// <summary>
	/// Move this instance. Transforms Transform component of the gameObject to 
	/// change its position to move character.
	/// </summary>
	public override void Move(){
		if (thisGameObjectScript.isSlowed){
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}

	}

	/// <summary>
	/// Medic's attack and healing function.
	/// </summary>
	void Attack(){
		/* Medics have both healing and attack behaviour. The first 
		 * for loop of the function heals hurt allies in 
		 * MedicController.lstEnemyAttacking.
		 * 
		 * The following loops handle the melee attack functionality and damage
		 * the entities in lstRealEnemy.
		 */
		isBlow = false;
		// USE CHILD OBJECT IN LIST
		for (int i = 0; i < lstEnemyAttacking.Count; i++) {				// heals the first hurt gameObject in range list
			// Healing takes precedence. A same-side unit whose fHP differs from fStartingHP is
			// healed by fDame and the call returns, so the medic attacks only when no one in range
			// is hurt.
			if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].GetComponent <CharacterStatus> () != null && lstEnemyAttacking [i].GetComponent <CharacterStatus> ().fHP != lstEnemyAttacking [i].GetComponent <CharacterStatus> ().fStartingHP) {
				lstEnemyAttacking [i].GetComponent<CharacterStatus> ().Healing (fDame);
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}
				// isBlow is reset at the start of each call, so at most one effect is shown per
				// attack.
				if (!isBlow) {										// healing effect shown on the healed gameObject
					if (effectHealing_1 != null) {
						effectHealing_1.transform.position = new Vector3 (lstEnemyAttacking [i].transform.position.x, lstEnemyAttacking [i].transform.position.y, lstEnemyAttacking [i].transform.position.z);
						effectHealing_1.SetActive (true);
						isBlow = true;
					} else {
						effectHealing_1 = (GameObject)Instantiate (effectHealing, new Vector3 (lstEnemyAttacking [i].transform.position.x, lstEnemyAttacking [i].transform.position.y, lstEnemyAttacking [i].transform.position.z), Quaternion.identity);
						effectHealing_1.SetActive (true);
						isBlow = true;
					}
				}

				return;
			}

		}

		if (lstEnemyAttacking.Count <= 0) {
			lstEnemyAttacking.Clear ();
		}
			


		// Only the first active character in lstRealEnemy is damaged.
		for (int i = 0; i < lstRealEnemy.Count; i++) {					// If gameObject can be damaged, damages value dependent on fDame attribute
																		// gameObject will be damaged. Melee attack.

			if (lstRealEnemy [i].gameObject.activeInHierarchy && lstRealEnemy [i].GetComponent <CharacterStatus> () != null) {
				lstRealEnemy [i].GetComponent<CharacterStatus> ().TakeDame (fDame);
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}
				if (!isBlow) {
					if (effect_1 != null) {
						effect_1.transform.position = new Vector3 (lstRealEnemy [i].transform.position.x, lstRealEnemy [i].transform.position.y, lstRealEnemy [i].transform.position.z);
						effect_1.SetActive (true);
						isBlow = true;
					} else {
						effect_1 = (GameObject)Instantiate (effect, new Vector3 (lstRealEnemy [i].transform.position.x, lstRealEnemy [i].transform.position.y, lstRealEnemy [i].transform.position.z), Quaternion.identity);
						effect_1.SetActive (true);
						isBlow = true;
					}
				}
				return;
			}
		}

		// Bases are hit only when no active character remains. This branch plays no sound.
		for (int i = 0; i < lstRealEnemy.Count; i++) {												// gameObject is of type structure, e.g. a base
			if (lstRealEnemy [i].gameObject.activeInHierarchy && lstRealEnemy [i].transform.parent.gameObject.GetComponent <BaseStatus> () != null) {
				lstRealEnemy[i].transform.parent.gameObject.GetComponent <BaseStatus> ().TakeDame (fDame, transform.position.y);
				if (!isBlow) {
					if (effect_1 != null) {
						effect_1.transform.position = new Vector3 (lstRealEnemy [i].transform.position.x, lstRealEnemy [i].transform.position.y, lstRealEnemy [i].transform.position.z);
						effect_1.SetActive (true);
						isBlow = true;
					} else {
						effect_1 = (GameObject)Instantiate (effect, new Vector3 (lstRealEnemy [i].transform.position.x, lstRealEnemy [i].transform.position.y, lstRealEnemy [i].transform.position.z), Quaternion.identity);
						effect_1.SetActive (true);
						isBlow = true;
					}
				}

				return;
			}
		}

		// This is reached only when no target is active in either attack loop.
		lstRealEnemy.Clear ();		// list of gameObjects to be attacked reset

		thisGameObjectScript.isAttack = false;
		thisGameObjectScript.AnimationMove ();
	}


	/// <summary>
	/// Registers allies to heal and enemies to attack that enter the range.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){

		if (this.gameObject.tag == "abc" || this.gameObject.tag == "Untagged") {			// safety check for untagged GamePlayObjects
			return;
		}



		// While airborne, these branches register entries without setting attack mode or applying
		// the stun.
		if (!thisGameObjectScript.isLanded && (col.gameObject.tag == "ally" && childRange.tag == "allyRange" || col.gameObject.tag == "enemy" && childRange.tag == "enemyRange")) {
			if (!lstEnemyAttacking.Contains (col.gameObject)) {
				lstEnemyAttacking.Add  (col.gameObject);
			}
			return;
		} else if (!thisGameObjectScript.isLanded && (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || 
			(col.gameObject.tag == "ally" && childRange.tag == "enemyRange") || 
			(col.gameObject.tag == "allyBase" && childRange.tag == "enemyRange") || 
			(col.gameObject.tag == "enemyBase" && childRange.tag == "allyRange"))) {
			if (!lstRealEnemy.Contains (col.gameObject)) {
				lstRealEnemy.Add  (col.gameObject);
			}
			return;
		}

		if (col.gameObject.tag == "stun" && gameObject.tag == "enemy") {			// trap for gameObject to run into
			thisGameObjectScript.Stuned (5);
		}

		// Same-side units go to the heal list and foes and bases go to the attack list. Either one
		// switches attack mode on.
		if (col.gameObject.tag == "ally" && childRange.tag == "allyRange" || col.gameObject.tag == "enemy" && childRange.tag == "enemyRange") {
			if (!lstEnemyAttacking.Contains (col.gameObject)) {
				lstEnemyAttacking.Add  (col.gameObject);
			}
			thisGameObjectScript.isAttack = true;
		}
			
		if (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || 
			(col.gameObject.tag == "ally" && childRange.tag == "enemyRange") || 
			(col.gameObject.tag == "allyBase" && childRange.tag == "enemyRange") || 
			(col.gameObject.tag == "enemyBase" && childRange.tag == "allyRange")) {
			
			if (!lstRealEnemy.Contains (col.gameObject)) {
				lstRealEnemy.Add  (col.gameObject);
			}

			thisGameObjectScript.isAttack = true;
		}
	}

	/// <summary>
	/// Keeps gameObject on attack mode while triggered. Intermediate function.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (this.gameObject.tag == "abc" || this.gameObject.tag == "Untagged") {			// safety check for untagged GamePlayObjects
			return;
		}

		if (thisGameObjectScript.isLanded && col.gameObject.tag == "ally" && childRange.tag == "allyRange" || col.gameObject.tag == "enemy" && childRange.tag == "enemyRange") {
			if (!lstEnemyAttacking.Contains (col.gameObject)) {
				lstEnemyAttacking.Add  (col.gameObject);
			}
			// A staying ally turns attack mode on only while below starting HP, so full-health
			// allies do not stop the medic walking.
			if (col.gameObject.GetComponent <CharacterStatus> ().fHP < col.gameObject.GetComponent <CharacterStatus> ().fStartingHP) {
				thisGameObjectScript.isAttack = true;
			}
		}
			
		if (thisGameObjectScript.isLanded && col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || 
			(col.gameObject.tag == "ally" && childRange.tag == "enemyRange") || 
			(col.gameObject.tag == "allyBase" && childRange.tag == "enemyRange") || 
			(col.gameObject.tag == "enemyBase" && childRange.tag == "allyRange")) {
			// Attack mode is set only if not already on.
			if (!thisGameObjectScript.isAttack) {
				if (!lstRealEnemy.Contains (col.gameObject)) {
					lstRealEnemy.Add  (col.gameObject);
				}
				thisGameObjectScript.isAttack = true;
			}
		}

	}

	/// <summary>
	/// Checks if gameObject goes out of attacking range. If all items out of range, changes animation back
	/// </summary>
	void OnTriggerExit2D(Collider2D col){

		if (this.gameObject.tag == "abc" || this.gameObject.tag == "Untagged") {			// safety check for untagged GamePlayObjects
			return;
		}

		// In both blocks, attack mode ends only when neither list holds an active entry.
		if (col.gameObject.tag == "ally" && childRange.tag == "allyRange" || col.gameObject.tag == "enemy" && childRange.tag == "enemyRange") {
			for (int i = 0; i < lstEnemyAttacking.Count; i++) {
				if (lstEnemyAttacking [i].gameObject == col.gameObject) {
					lstEnemyAttacking.RemoveAt (i);
					break;
				}
			}

			for (int i = 0; i < lstEnemyAttacking.Count; i++) {
				if (lstEnemyAttacking [i].gameObject.activeInHierarchy) {
					return;
				}
			}
			for (int i = 0; i < lstRealEnemy.Count; i++) {
				if (lstRealEnemy [i].gameObject.activeInHierarchy) {
					return;
				}
			}
			thisGameObjectScript.isAttack = false;
		}

		if (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || 
			(col.gameObject.tag == "ally" && childRange.tag == "enemyRange") || 
			(col.gameObject.tag == "allyBase" && childRange.tag == "enemyRange") || 
			(col.gameObject.tag == "enemyBase" && childRange.tag == "allyRange")) {
			for (int i = 0; i < lstRealEnemy.Count; i++) {
				if (lstRealEnemy [i].gameObject == col.gameObject) {
					lstRealEnemy.RemoveAt (i);
					break;
				}
			}

			for (int i = 0; i < lstEnemyAttacking.Count; i++) {
				if (lstEnemyAttacking [i].gameObject.activeInHierarchy) {
					return;
				}
			}

			for (int i = 0; i < lstRealEnemy.Count; i++) {
				if (lstRealEnemy [i].gameObject.activeInHierarchy) {
					return;
				}
			}

			thisGameObjectScript.isAttack = false;
		}
	}
}
