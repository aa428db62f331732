/*
 * Runs a unit that walks forward, tracks opposing units and bases in range through its trigger
 * callbacks, and strikes one target per swing with a chance to stun it. Contacts count only once
 * thisGameObjectScript.isLanded is true, on both entry and exit. Attack prefers a unit over a
 * base. When neither is active, it empties lstEnemyAttacking and returns the unit to walking.
 */
using UnityEngine;

public class ShielderController : CharacterControllerManager
{
	public override void Move ()
	{
		// Moves at 0.2 × fSpeed per second, or 0.75 of that while slowed.
		if (thisGameObjectScript.isSlowed) {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}
	}

	private void Attack ()
	{
		for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
			// The first active unit with a CharacterStatus takes the swing, and the return ends
			// the swing there, so other listed units wait for later swings.
			if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].GetComponent<CharacterStatus> () != null) {
				// The int overload excludes 100, so values run 1 to 99. A hit stuns with a chance
				// of (fStunPercent - 1) in 99. With fStunPercent 30 that is 29 in 99.
				int value = Random.Range (1, 100);
				if (value > 0 && value < thisGameObjectScript.fStunPercent) {
					// The stun is applied before the damage of the same hit.
					lstEnemyAttacking [i].GetComponent<CharacterStatus> ().Stuned (2);
				}
				lstEnemyAttacking [i].GetComponent<CharacterStatus> ().TakeDame (fDame);
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}
				return;
			}
		}
		for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
			// Reached only when no unit qualified. The base is the parent's BaseStatus, which also
			// receives this unit's height.
			if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].transform.parent.gameObject.GetComponent<BaseStatus> () != null) {
				lstEnemyAttacking [i].transform.parent.gameObject.GetComponent<BaseStatus> ().TakeDame (fDame, transform.position.y);
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}
				return;
			}
		}

		// Nothing active is left in range, so the unit stops attacking and resumes its walk
		// animation.
		lstEnemyAttacking.Clear ();
		thisGameObjectScript.isAttack = false;
		thisGameObjectScript.AnimationMove ();
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged")
			return;
		// Airborne contacts are ignored entirely, including stun triggers.
		if (!thisGameObjectScript.isLanded) {
			return;
		}

		if (col.gameObject.tag == "stun" && gameObject.tag == "enemy")
			thisGameObjectScript.Stuned (5);
		
		if (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || col.gameObject.tag == "ally" && childRange.tag == "enemyRange"
		    || col.gameObject.tag == "allyBase" && childRange.tag == "enemyRange" || col.gameObject.tag == "enemyBase" && childRange.tag == "allyRange") {
			// isAttack is set true even when the collider is already listed.
			thisGameObjectScript.isAttack = true;
			if (!lstEnemyAttacking.Contains (col.gameObject))
				lstEnemyAttacking.Add (col.gameObject);
		}
	}

	void OnTriggerExit2D (Collider2D col)
	{
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged") {
			return;
		}
		if (!thisGameObjectScript.isLanded) {
			return;
		}
		// Only unit pairs are removed here; base entries leave through the clear in Attack.
		if (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || col.gameObject.tag == "ally" && childRange.tag == "enemyRange") {
			for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
				if (lstEnemyAttacking [i].gameObject == col.gameObject) {
					lstEnemyAttacking.RemoveAt (i);
					break;
				}
			}

			// If any remaining entry is still active, isAttack stays true.
			for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
				if (lstEnemyAttacking [i].gameObject.activeInHierarchy) {
					return;
				}
			}

			thisGameObjectScript.isAttack = false;
		}
	}
}
