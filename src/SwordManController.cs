/*
 * Runs a unit that walks forward and, once landed, tracks opposing units and bases entering or
 * leaving its range through its trigger callbacks. Attack hits one target per swing, a unit before
 * a base. With no active target, it empties the list and goes back to walking.
 */
using UnityEngine;

public class SwordManController : CharacterControllerManager
{
	public override void Move ()
	{
		// Moves at 0.2 × fSpeed per second, scaled by 0.75 while slowed.
		if (thisGameObjectScript.isSlowed) {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}
	}

	private void Attack ()
	{
		for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
			// Only the first active unit with a CharacterStatus takes the swing.
			if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].GetComponent<CharacterStatus> () != null) {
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
			// Tried only when no unit qualified; the base's BaseStatus is reached through the
			// listed object's parent.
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

		// Every listed entry is inactive or unusable, so the unit stops attacking and resumes
		// walking.
		lstEnemyAttacking.Clear ();
		thisGameObjectScript.isAttack = false;
		thisGameObjectScript.AnimationMove ();
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged")
			return;
		// While airborne, contacts and stun triggers are ignored.
		if (!thisGameObjectScript.isLanded) {
			return;
		}
		if (col.gameObject.tag == "stun" && gameObject.tag == "enemy")
			thisGameObjectScript.Stuned (5);
		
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
		// Only unit pairs leave the list here; bases are removed when Attack clears it.
		if (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || col.gameObject.tag == "ally" && childRange.tag == "enemyRange") {
			for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
				if (lstEnemyAttacking [i].gameObject == col.gameObject) {
					lstEnemyAttacking.RemoveAt (i);
					break;
				}
			}

			// The unit keeps attacking while any remaining entry is active; otherwise isAttack is
			// cleared.
			for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
				if (lstEnemyAttacking [i].gameObject.activeInHierarchy) {
					return;
				}
			}

			thisGameObjectScript.isAttack = false;
		}
	}
}
