/*
 * Runs a ranged unit on top of CharacterControllerManager. The trigger callbacks fill
 * lstEnemyAttacking with opposing units and bases, and they switch thisGameObjectScript.isAttack
 * on and off. Attack then works through that list. One call damages every active unit in the list
 * and then at most one base. When nothing in the list can be hit, the list is emptied and the unit
 * returns to its move animation.
 */
using UnityEngine;

public class DeathRayController : CharacterControllerManager {

	//this object
	public GameObject laze;

	/// <summary>
	/// Speed is fSpeed × 0.2 per second, times a further 0.75 while slowed. With fSpeed 5 the unit
	/// moves 1 unit per second, or 0.75 when slowed.
	/// </summary>
	public override void Move(){
		if (thisGameObjectScript.isSlowed) {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}
	}


	/// <summary>
	/// Called by an animation event on the attack frame.
	/// </summary>
	void Attack(){
		laze.SetActive (true);
		bool noCharacterHit = true;
		// This loop has no return, so every active entry with a CharacterStatus takes fDame. With
		// two units in range, both are hit by the same call. When sound is on, the sound restarts
		// for each hit.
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
				noCharacterHit = false;
			}
		}
		for (int i = 0; i < lstEnemyAttacking.Count; i++) {
			// A base entry is a child of the castle; units have no parent and are passed over.
			if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].transform.parent != null && lstEnemyAttacking [i].transform.parent.gameObject.GetComponent<BaseStatus> () != null) {
				lstEnemyAttacking [i].transform.parent.gameObject.GetComponent<BaseStatus> ().TakeDame (fDame, transform.position.y);
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else {
					if (audioAttack.isPlaying) {
						audioAttack.Stop ();
					}
				}
				// Only the first base found is damaged. Returning here also skips the reset below,
				// so the unit keeps attacking.
				return;
			}
		}

		// Reached when no base was hit. If a unit was hit, the attack state stays on.
		if (noCharacterHit) {
			lstEnemyAttacking.Clear ();
			thisGameObjectScript.isAttack = false;
			thisGameObjectScript.AnimationMove ();
		}
	}

	void ShotLaze(){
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
		// The range child's tag picks the side. An allyRange child reacts to enemy units and
		// enemyBase, and an enemyRange child reacts to ally units and allyBase. Contains keeps
		// each target listed once.
		if ((col.gameObject.tag == "enemy" && childRange.gameObject.tag == "allyRange") || 
			col.gameObject.tag == "ally" && childRange.gameObject.tag == "enemyRange" || 
			col.gameObject.tag == "allyBase" && childRange.gameObject.tag == "enemyRange" || 
			col.gameObject.tag == "enemyBase" && childRange.gameObject.tag == "allyRange") {
			thisGameObjectScript.isAttack = true;
			if (!lstEnemyAttacking.Contains(col.gameObject)) {
				lstEnemyAttacking.Add(col.gameObject);
			}
		}
		//phi danger
		if (col.gameObject.tag =="varus" && gameObject.tag =="enemy"){
			gameObject.GetComponent<CharacterStatus>().TakeDame(col.gameObject.GetComponent<DameOfSkill>().Dame);
		}


	}
	void OnTriggerStay2D(Collider2D col){
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged") {
			return;
		}
		// && binds tighter than ||, so isLanded gates only the enemy pairing. The other pairings
		// are re-added on every step in which they overlap.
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
		// Only units are dropped on exit, so a base keeps its entry. Attacking stops only when no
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
