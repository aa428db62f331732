using UnityEngine;
using System.Collections.Generic;          // used to easily store enquire about information


public class MightyKnightController : CharacterControllerManager {

	public override void Move(){			// Move function conveys mobility of characters
		if (thisGameObjectScript.isSlowed){				// movement of a gameObject Mighty Knight, or others of the same class
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}

	}

	/// <summary>
	/// Unlike the other units, one roll per call applies to every character hit.
	/// </summary>
	void Attack(){
		// damages every character in range; with a chance set by fSlowPercent the hit defeats the target outright
		// structures are only damaged when no character was hit

		bool isOneHitKill = false;			// set when the one-hit chance succeeds

		// USE CHILD OBJECT IN LIST

		int intRanSlow = Random.Range(1, 100);
		bool isDameCharacter = false;
		// Integer Random.Range excludes its upper bound, so the roll is 1 to 99. With fSlowPercent
		// 30, rolls 1 to 29 succeed, which is 29 of 99.
		if (intRanSlow < thisGameObjectScript.fSlowPercent) {
			// ONE-HIT IF CONDITION PERCENTAGE
			isOneHitKill = true;
		}
		// This loop does not return, so every active character in range takes the hit.
		for (int i = 0; i < lstEnemyAttacking.Count; i++) {			// detect entity type
			if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].GetComponent <CharacterStatus> () != null) {
				if (!isDameCharacter) {
					isDameCharacter = true;
				}
					
				if (isOneHitKill) {		// damage equal to remaining health plus armor
					// The damage passed is fHP plus fArmor, for example 40 + 10 = 50.
					lstEnemyAttacking [i].GetComponent<CharacterStatus> ().TakeDame (lstEnemyAttacking [i].GetComponent<CharacterStatus> ().fHP + lstEnemyAttacking [i].GetComponent<CharacterStatus> ().fArmor);
				} else {
					lstEnemyAttacking [i].GetComponent<CharacterStatus> ().TakeDame (fDame);
				}
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}
			}
		}
			

		for (int i = 0; i < lstEnemyAttacking.Count; i++) {		// gameObject type structure. ie castle
			// Because of isDameCharacter, a base is hit only when no character was.
			if (!isDameCharacter && lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].transform.parent.gameObject.GetComponent <BaseStatus> () != null) {
				lstEnemyAttacking[i].transform.parent.gameObject.GetComponent <BaseStatus> ().TakeDame (fDame, transform.position.y);
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}
				return;
			}
		}

		// The list is kept whenever a character was hit, so attacking continues next call.
		if (!isDameCharacter) {
			lstEnemyAttacking.Clear ();		// list of attacking gameObjects reset to empty

			thisGameObjectScript.isAttack = false;
			thisGameObjectScript.AnimationMove ();

		}
	}

	/// <summary>
	/// Registers targets entering the attack range.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){

		if (this.gameObject.tag == "abc" || this.gameObject.tag == "Untagged") {			// safety check for untagged GamePlayObjects
			return;
		}

		// Entries are neither added nor removed while airborne.
		if (!thisGameObjectScript.isLanded) {								// no collision if airborne
			return;
		}

		if (col.gameObject.tag == "stun" && gameObject.tag == "enemy") {			//  trap for gameObject to run into
			thisGameObjectScript.Stuned (5);
		}
			
		if (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || 
			(col.gameObject.tag == "ally" && childRange.tag == "enemyRange") || 
			(col.gameObject.tag == "allyBase" && childRange.tag == "enemyRange") || 
			(col.gameObject.tag == "enemyBase" && childRange.tag == "allyRange")) {
			thisGameObjectScript.isAttack = true;
			if (!lstEnemyAttacking.Contains (col.gameObject)) {
				lstEnemyAttacking.Add  (col.gameObject);
			}
		}
	}
		
	void OnTriggerExit2D(Collider2D col){

		if (this.gameObject.tag == "abc" || this.gameObject.tag == "Untagged") {			// safety check for untagged GamePlayObjects
			return;
		}

		if (!thisGameObjectScript.isLanded) {								// no collision if airborne
			return;
		}

		// Only units leaving range are removed. Bases stay in the list.
		if ((col.gameObject.tag == "enemy" && childRange.tag == "allyRange") ||
			(col.gameObject.tag == "ally" && childRange.tag == "enemyRange")) {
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
