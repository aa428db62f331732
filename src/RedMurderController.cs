/*
 * Drives one fighting unit. Move walks it along its local right axis. The trigger callbacks fill
 * lstEnemyAttacking with opposing units and bases in range and raise or drop
 * thisGameObjectScript.isAttack. Attack then spends one swing on that list. The tag of the touched
 * collider, paired with the childRange tag, decides what counts as a foe: an allyRange lists
 * enemies and enemy bases, and an enemyRange lists allies and ally bases. A swing lands on every
 * active listed unit twice, half a second apart, and reaches a base only when no unit was hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RedMurderController : CharacterControllerManager
{
	public override void Move ()
	{
		// Speed is scaled by 0.2 per second, and by a further 0.75 while slowed, so fSpeed 5 gives
		// 1 unit a second, or 0.75 when slowed.
		if (thisGameObjectScript.isSlowed) {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}
	}

	private void Attack ()
	{
		// Stays true only if nothing was hit on this swing. Once it is false, the base pass and the
		// reset below are skipped.
		bool nothingHit = true;
		// This loop does not stop at the first hit, so every active listed unit with a
		// CharacterStatus takes damage, and the attack sound restarts for each one.
		for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
			if (lstEnemyAttacking [i].activeInHierarchy && lstEnemyAttacking [i].GetComponent<CharacterStatus> () != null) {
				StartCoroutine (DoubleDame (lstEnemyAttacking [i]));
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}
				nothingHit = false;
			}
		}

		for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
			// The base's BaseStatus sits on the listed object's parent. The first base hit sets
			// nothingHit to false, so at most one base is struck per swing.
			if (nothingHit && lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].transform.parent.gameObject.GetComponent<BaseStatus> () != null) {
				lstEnemyAttacking [i].transform.parent.gameObject.GetComponent<BaseStatus> ().TakeDame (fDame, transform.position.y);
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}
				nothingHit = false;
			}
		}

		// With no active target left, the list is emptied and the unit goes back to walking.
		if (nothingHit) {
			lstEnemyAttacking.Clear ();
			thisGameObjectScript.isAttack = false;
			thisGameObjectScript.AnimationMove ();
		}
	}

	IEnumerator DoubleDame (GameObject target)
	{
		// Two hits of fDame each. The second comes 0.5 seconds later and looks the component up
		// again on the same target.
		target.GetComponent<CharacterStatus> ().TakeDame (fDame);
		yield return new WaitForSeconds (0.5f);
		target.GetComponent<CharacterStatus> ().TakeDame (fDame);
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		// Objects tagged abc or Untagged ignore every trigger contact.
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged")
			return;
		// While airborne, matches here are listed and return early, skipping the stun and skill
		// checks below.
		if (!thisGameObjectScript.isLanded && (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || col.gameObject.tag == "ally" && childRange.tag == "enemyRange"
		    || col.gameObject.tag == "allyBase" && childRange.tag == "enemyRange" || col.gameObject.tag == "enemyBase" && childRange.tag == "allyRange")) {
			if (!lstEnemyAttacking.Contains (col.gameObject))
				lstEnemyAttacking.Add (col.gameObject);
			return;
		}

		// Reached only once landed. A stun trigger calls Stuned(5) on an enemy-tagged unit.
		if (col.gameObject.tag == "stun" && gameObject.tag == "enemy")
			thisGameObjectScript.Stuned (5);
		if (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || col.gameObject.tag == "ally" && childRange.tag == "enemyRange"
		    || col.gameObject.tag == "allyBase" && childRange.tag == "enemyRange" || col.gameObject.tag == "enemyBase" && childRange.tag == "allyRange") {
			// This path also sets isAttack, which the airborne path above does not.
			thisGameObjectScript.isAttack = true;
			if (!lstEnemyAttacking.Contains (col.gameObject))
				lstEnemyAttacking.Add (col.gameObject);
		}
		// A varus-tagged collider deals the damage held in its DameOfSkill to this unit when it is
		// an enemy.
		if (col.gameObject.tag == "varus" && gameObject.tag == "enemy") {
			gameObject.GetComponent<CharacterStatus> ().TakeDame (col.gameObject.GetComponent<DameOfSkill> ().Dame);
		}
	}

	void OnTriggerStay2D (Collider2D col)
	{
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged")
			return;
		// && binds tighter than ||, so isLanded guards only the enemy/allyRange pair. The other
		// three pairs list the collider and set isAttack on every stay, even while airborne.
		if (thisGameObjectScript.isLanded && col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || col.gameObject.tag == "ally" && childRange.tag == "enemyRange"
		    || col.gameObject.tag == "allyBase" && childRange.tag == "enemyRange" || col.gameObject.tag == "enemyBase" && childRange.tag == "allyRange") {
			if (!lstEnemyAttacking.Contains (col.gameObject))
				lstEnemyAttacking.Add (col.gameObject);
			if (!thisGameObjectScript.isAttack) {
				thisGameObjectScript.isAttack = true;
			}
		}
	}

	void OnTriggerExit2D (Collider2D col)
	{
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged") {
			return;
		}
		// Only unit pairs are handled here, so a base that leaves range stays listed until Attack
		// clears the list. This exit has no isLanded check.
		if (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || col.gameObject.tag == "ally" && childRange.tag == "enemyRange") {
			for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
				// Only the first matching entry is removed. The Contains checks on entry keep
				// duplicates out.
				if (lstEnemyAttacking [i].gameObject == col.gameObject) {
					lstEnemyAttacking.RemoveAt (i);
					break;
				}
			}

			// Attack stays on while any remaining entry is active; otherwise isAttack drops.
			for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
				if (lstEnemyAttacking [i].gameObject.activeInHierarchy) {
					return;
				}
			}

			thisGameObjectScript.isAttack = false;
		}
	}
}
