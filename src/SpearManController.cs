/*
 * Runs a unit that walks forward, lists opposing units and bases in range once landed, and on each
 * swing strikes every active listed unit, each with a chance of double damage. A base is struck
 * only when no unit was. The inherited hasEnemy flag carries the result of the unit pass into the
 * base pass and the final cleanup, and it is reset at the end of a swing that found a unit.
 */
using UnityEngine;

public class SpearManController : CharacterControllerManager
{
	public override void Move ()
	{
		// Moves at 0.2 × fSpeed per second, or 75% of that when slowed.
		if (thisGameObjectScript.isSlowed) {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}
	}

	private void Attack ()
	{
		// One roll per swing is shared by every hit in it. Each unit takes double damage when
		// value is below fMoreDamePercent, a chance of (fMoreDamePercent − 1) in 99, so 20 gives
		// 19 in 99.
		int value = Random.Range (1, 100);
		// The loop does not return, so every active unit is struck; hasEnemy records that at least
		// one was.
		for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
			if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].GetComponent<CharacterStatus> () != null) {
				if (value > 0 && value < thisGameObjectScript.fMoreDamePercent) {
					lstEnemyAttacking [i].GetComponent<CharacterStatus> ().TakeDame (fDame * 2);
				} else {
					lstEnemyAttacking [i].GetComponent<CharacterStatus> ().TakeDame (fDame);
				}
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}
				hasEnemy = true;
			}
		}
		for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
			// Bases are struck only when no unit was. The return after the first base hit skips
			// the cleanup, and hasEnemy is already false on that path.
			if (!hasEnemy && lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].transform.parent.gameObject.GetComponent<BaseStatus> () != null) {
				lstEnemyAttacking [i].transform.parent.gameObject.GetComponent<BaseStatus> ().TakeDame (fDame, transform.position.y);
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}
				return;
			}
		}
		// hasEnemy persists between swings, so it is reset here after a hit. A swing with no
		// target clears the list and resumes walking.
		if (!hasEnemy) {
			lstEnemyAttacking.Clear ();
			thisGameObjectScript.isAttack = false;
			thisGameObjectScript.AnimationMove ();
		} else
			hasEnemy = false;
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged")
			return;
		// Airborne contacts are ignored, stun triggers included.
		if (!thisGameObjectScript.isLanded) {
			return;
		}
		if (col.gameObject.tag == "stun" && gameObject.tag == "enemy")
			thisGameObjectScript.Stuned (5);
		
		// Listing a foe sets isAttack so the unit starts swinging.
		if (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || col.gameObject.tag == "ally" && childRange.tag == "enemyRange"
		    || col.gameObject.tag == "allyBase" && childRange.tag == "enemyRange" || col.gameObject.tag == "enemyBase" && childRange.tag == "allyRange") {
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
		// Only unit pairs are removed on exit; bases leave through the clear in Attack.
		if (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || col.gameObject.tag == "ally" && childRange.tag == "enemyRange") {
			for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
				if (lstEnemyAttacking [i].gameObject == col.gameObject) {
					lstEnemyAttacking.RemoveAt (i);
					break;
				}
			}

			// isAttack is dropped only when no remaining entry is active.
			for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
				if (lstEnemyAttacking [i].gameObject.activeInHierarchy) {
					return;
				}
			}

			thisGameObjectScript.isAttack = false;
		}
	}
}
