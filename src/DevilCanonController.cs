/*
 * Drives a unit whose hit both damages and slows a single target and plays one shared explosion
 * effect there. The unit is built on CharacterControllerManager. Its trigger callbacks add
 * opposing units and bases to lstEnemyAttacking and set thisGameObjectScript.isAttack. Attack hits
 * the first active unit in the list, or, if there is none, the parent base of the first matching
 * entry. It also flags a camera shake on GamePlayManager. If nothing qualifies, the list is
 * cleared and the move animation resumes.
 */
using UnityEngine;

public class DevilCanonController : CharacterControllerManager {

	public GameObject explosion;
	/// <summary>
	/// Created from the explosion prefab on the first hit and then moved and replayed for later
	/// hits, so at most one instance exists per controller.
	/// </summary>
	private GameObject explosion_1;
	/// <summary>
	/// Limits Attack to one explosion per call; it is reset at the start of each call.
	/// </summary>
	private bool isBlow;

	/// <summary>
	/// Moves at fSpeed × 0.2 per second, or 75% of that while thisGameObjectScript.isSlowed is set.
	/// </summary>
	public override void Move(){
		if (thisGameObjectScript.isSlowed) {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}
	}


	void Attack(){
		isBlow = false;
		// Only the first active unit is hit, because the branch returns. Its isSlowed flag is set
		// directly instead of through a timed call.
		for (int i = 0; i < lstEnemyAttacking.Count; i++) {
			if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].GetComponent<CharacterStatus> () != null) {
				lstEnemyAttacking [i].GetComponent<CharacterStatus> ().TakeDame (fDame);
				lstEnemyAttacking [i].GetComponent<CharacterStatus>().isSlowed =true;
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else {
					if (audioAttack.isPlaying) {
						audioAttack.Stop ();
					}
				}

				if (!isBlow) {
					// The effect is placed 0.5 above the target's position. For a target at (3, 1,
					// 0) it appears at (3, 1.5, 0).
					if (explosion_1 != null) {
						explosion_1.transform.position = new Vector3 (lstEnemyAttacking [i].transform.position.x ,lstEnemyAttacking [i].transform.position.y +0.5f ,lstEnemyAttacking [i].transform.position.z );
						explosion_1.GetComponent<ParticleSystem> ().Play ();
						explosion_1.SetActive(true);
						explosion_1.GetComponent<ParticleSystem> ().Play ();
						isBlow = true;
					} else {
						explosion_1 = (GameObject)Instantiate (explosion , new Vector3 (lstEnemyAttacking [i].transform.position.x ,lstEnemyAttacking [i].transform.position.y +0.5f ,lstEnemyAttacking [i].transform.position.z ), Quaternion.identity);
						explosion_1.SetActive (true);
						explosion_1.GetComponent<ParticleSystem> ().Play ();
						isBlow = true;
					}
				}
				// Tells GamePlayManager to shake the camera; this controller never clears the
				// flag.
				GamePlayManager.instance.isCameraShake = true;

				return;
			}
		}
		// Reached only when the list holds no active unit with a CharacterStatus. The first active
		// entry whose parent has a BaseStatus takes fDame at this unit's height and gets the same
		// explosion.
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
				if (!isBlow) {
					if (explosion_1 != null) {
						explosion_1.transform.position = new Vector3 (lstEnemyAttacking [i].transform.position.x ,lstEnemyAttacking [i].transform.position.y +0.5f ,lstEnemyAttacking [i].transform.position.z );
						explosion_1.GetComponent<ParticleSystem> ().Play ();
						explosion_1.SetActive(true);
						explosion_1.GetComponent<ParticleSystem> ().Play ();
						isBlow = true;
					} else {
						explosion_1 = (GameObject)Instantiate (explosion , new Vector3 (lstEnemyAttacking [i].transform.position.x ,lstEnemyAttacking [i].transform.position.y +0.5f ,lstEnemyAttacking [i].transform.position.z ),Quaternion.identity);
						explosion_1.SetActive (true);
						explosion_1.GetComponent<ParticleSystem> ().Play ();
						isBlow = true;
					}
				}
				GamePlayManager.instance.isCameraShake = true;

				return;
			}
		}
		// Nothing in the list could be hit, so the unit leaves its attack state and switches to
		// its move animation.
		lstEnemyAttacking.Clear ();
		thisGameObjectScript.isAttack = false;
		thisGameObjectScript.AnimationMove ();
	}


	void OnTriggerEnter2D(Collider2D col){
		//return if gameobject not a character
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged") {
			return;
		}

		if (col.gameObject.tag == "stun" && gameObject.tag == "enemy") {
			thisGameObjectScript.Stuned (5);
		}
		// Units and bases of the opposite side, chosen by the range child's tag, start the attack.
		// Each object is listed once.
		if ((col.gameObject.tag == "enemy" && childRange.gameObject.tag == "allyRange") || 
			col.gameObject.tag == "ally" && childRange.gameObject.tag == "enemyRange" || 
			col.gameObject.tag == "allyBase" && childRange.gameObject.tag == "enemyRange" || 
			col.gameObject.tag == "enemyBase" && childRange.gameObject.tag == "allyRange") {
			thisGameObjectScript.isAttack = true;
			if (!lstEnemyAttacking.Contains(col.gameObject)) {
				lstEnemyAttacking.Add(col.gameObject);
			}
		}
		// Skill damage is applied once, on entry.
		if (col.gameObject.tag =="varus" && gameObject.tag =="enemy"){
			gameObject.GetComponent<CharacterStatus>().TakeDame(col.gameObject.GetComponent<DameOfSkill>().Dame);
		}
	}
	void OnTriggerStay2D(Collider2D col){
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged") {
			return;
		}
		// The enemy pairing re-adds its target only after landing. The other pairings re-add on
		// every overlapping step.
		if ((thisGameObjectScript.isLanded && col.gameObject.tag == "enemy" && childRange.gameObject.tag == "allyRange") || 
			col.gameObject.tag == "ally" && childRange.gameObject.tag == "enemyRange" || 
			col.gameObject.tag == "allyBase" && childRange.gameObject.tag == "enemyRange" || 
			col.gameObject.tag == "enemyBase" && childRange.gameObject.tag == "allyRange") {
			if (!lstEnemyAttacking.Contains(col.gameObject)) {
				lstEnemyAttacking.Add(col.gameObject);
			}
			if (!thisGameObjectScript.isAttack) {
				thisGameObjectScript.isAttack = true;
			}
		}
	}
	void OnTriggerExit2D(Collider2D col){
		//return if gameobject not a character
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged") {
			return;
		}
		// A base leaving range is not removed. Once the leaving unit is dropped, the attack ends
		// only if every remaining entry is inactive.
		if ((col.gameObject.tag == "enemy" && childRange.gameObject.tag == "allyRange") || col.gameObject.tag == "ally" && childRange.gameObject.tag == "enemyRange") {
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
			thisGameObjectScript.isAttack = false;
		}
	}


}
