/*
 * Controls a unit that advances, collects opposing units and bases entering its range once landed,
 * and hits one of them per swing, choosing a unit before a base. While it is tagged enemy, stun
 * triggers and varus skill colliders also act on it. When Attack finds nothing active, it clears
 * lstEnemyAttacking, sets isAttack false and restarts the walk animation.
 */
using UnityEngine;

public class SkeletonController : CharacterControllerManager
{
	public override void Move ()
	{
		// Forward speed is fSpeed × 0.2 per second, cut to 75% while slowed.
		if (thisGameObjectScript.isSlowed) {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}
	}

	private void Attack ()
	{
		for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
			// Only the first active unit with a CharacterStatus is hit, then the swing ends.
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
			// Bases are tried only when no unit qualified, via the listed object's parent.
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

		// Reached when every listed entry is inactive or unusable.
		lstEnemyAttacking.Clear ();
		thisGameObjectScript.isAttack = false;
		thisGameObjectScript.AnimationMove ();
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged")
			return;
		// Nothing is listed or applied while airborne.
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
		// The skill collider's DameOfSkill damage lands on this unit only when it is an enemy.
		if (col.gameObject.tag == "varus" && gameObject.tag == "enemy") {
			gameObject.GetComponent<CharacterStatus> ().TakeDame (col.gameObject.GetComponent<DameOfSkill> ().Dame);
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
		// Base pairs are not handled on exit, so bases stay listed until Attack clears the list.
		if (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || col.gameObject.tag == "ally" && childRange.tag == "enemyRange") {
			for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
				if (lstEnemyAttacking [i].gameObject == col.gameObject) {
					lstEnemyAttacking.RemoveAt (i);
					break;
				}
			}

			// The unit keeps attacking while any remaining entry is active.
			for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
				if (lstEnemyAttacking [i].gameObject.activeInHierarchy) {
					return;
				}
			}

			thisGameObjectScript.isAttack = false;
		}
	}
}
