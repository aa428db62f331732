/*
 * Controls a unit that walks forward, keeps a list of opposing units and bases inside its range
 * once landed, and hits one listed target per swing, choosing a unit before a base. While tagged
 * enemy, it also reacts to stun triggers and varus skill colliders. When no listed target is
 * active, Attack clears the list and returns the unit to walking.
 */
using UnityEngine;

public class SpliterController : CharacterControllerManager
{
	private float fTimeStartingDead;

	public override void Move ()
	{
		// Speed is 0.2 × fSpeed per second, times 0.75 while slowed: fSpeed 10 gives 2, or 1.5
		// when slowed.
		if (thisGameObjectScript.isSlowed) {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}
	}

	private void Attack ()
	{

		for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
			// The first active unit with a CharacterStatus takes fDame and ends the swing.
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
			// Used only when no unit qualified; the base's BaseStatus is on the listed object's
			// parent.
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

		// Nothing active is left, so attacking stops and the walk animation resumes.
		lstEnemyAttacking.Clear ();
		thisGameObjectScript.isAttack = false;
		thisGameObjectScript.AnimationMove ();
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (gameObject.tag == "abc" || gameObject.tag == "Untagged")
			return;
		// Contacts made while not landed are dropped entirely.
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

		// An enemy-tagged unit takes the damage carried by a varus-tagged skill collider.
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
		// Exits of bases are not handled, so they remain listed until Attack clears them.
		if (col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || col.gameObject.tag == "ally" && childRange.tag == "enemyRange") {
			for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
				if (lstEnemyAttacking [i].gameObject == col.gameObject) {
					lstEnemyAttacking.RemoveAt (i);
					break;
				}
			}

			// While any remaining entry is active, isAttack stays true.
			for (int i = 0; i < lstEnemyAttacking.Count; ++i) {
				if (lstEnemyAttacking [i].gameObject.activeInHierarchy) {
					return;
				}
			}

			thisGameObjectScript.isAttack = false;
		}
	}
}
