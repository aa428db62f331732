/*
 * Runs a ranged unit on CharacterControllerManager whose hit slows its target before damaging it.
 * Trigger callbacks list opposing units and bases and set thisGameObjectScript.isAttack. Attack
 * hits the first active unit, or else the first base. With neither, it clears the list and resumes
 * the move animation.
 */
using UnityEngine;

public class GunnerController : CharacterControllerManager {

	/// <summary>
	/// Moves at fSpeed × 0.2 per second, cut to 75% while slowed.
	/// </summary>
	public override void Move(){
		if (thisGameObjectScript.isSlowed) {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f* Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f* Time.deltaTime);
		}
	}


	void Attack(){
		for (int i = 0; i < lstEnemyAttacking.Count; i++) {
			if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].GetComponent<CharacterStatus> () != null) {
				// The slow is applied before the damage, with 5 passed to Slowed. Only this first
				// active unit is hit, because the branch returns.
				lstEnemyAttacking [i].GetComponent<CharacterStatus> ().Slowed (5);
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
		// Reached when no active unit with a CharacterStatus is listed. The first active entry
		// whose parent has a BaseStatus takes fDame together with this unit's height.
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
		// No listed target could be hit, so the unit drops its attack state and returns to the
		// move animation.
		lstEnemyAttacking.Clear ();
		thisGameObjectScript.isAttack = false;
		thisGameObjectScript.AnimationMove ();
	}

	void OnTriggerEnter2D(Collider2D col){
		//return if gameobject not a character
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged") {
			return;
		}
		//if is stun
		if (col.gameObject.tag == "stun" && gameObject.tag == "enemy") {
			thisGameObjectScript.Stuned (5);
		}
		//attack
		if ((col.gameObject.tag == "enemy" && childRange.gameObject.tag == "allyRange") || 
			col.gameObject.tag == "ally" && childRange.gameObject.tag == "enemyRange" || 
			col.gameObject.tag == "allyBase" && childRange.gameObject.tag == "enemyRange" || 
			col.gameObject.tag == "enemyBase" && childRange.gameObject.tag == "allyRange") {
			// The range child's tag picks which side is attacked. Contains keeps each target in
			// the list once.
			thisGameObjectScript.isAttack = true;
			if (!lstEnemyAttacking.Contains(col.gameObject)) {
				lstEnemyAttacking.Add(col.gameObject);
			}
		}
	}
	void OnTriggerStay2D(Collider2D col){
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged") {
			return;
		}
		// isLanded applies only to the enemy pairing, since && binds before ||. Matching objects
		// are re-added while they keep overlapping.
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
		// Only units are handled here, so bases stay listed. The attack ends only when no
		// remaining entry is active.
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
