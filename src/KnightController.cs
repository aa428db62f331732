using UnityEngine;

/// <summary>
/// Each unit walks, hits the first valid target in its range list, and leaves attack mode once that
/// list holds nothing active.
/// </summary>
public class KnightController : CharacterControllerManager {							// CharacterControllerManager defined in file CharacterControllerManager.cs

	/// <summary>
	/// Speed is fSpeed scaled by 0.2 per second and cut to 75% when slowed. For example, fSpeed 10
	/// gives 2 units/s, or 1.5 units/s when slowed.
	/// </summary>
	public override void Move(){									// overriden Move function conveys mobility of characters
		if (gameObject.GetComponent<CharacterStatus>().isSlowed){
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}
	}

	/// <summary>
	/// Each call strikes once and returns. Only the first active character in the list is hit, and
	/// bases are considered only when no active character is present.
	/// </summary>
	void Attack(){									// Knight character's attack function. lstEnemyAttacking stores a list of gameobjects in colliding range
		for (int i = 0; i < lstEnemyAttacking.Count; i++) {
			if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].GetComponent<CharacterStatus>() != null) {			// if any of the gameobjects is ally/ enemy, damage taken
				lstEnemyAttacking [i].GetComponent<CharacterStatus>().TakeDame (fDame);

				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}


				return;
			}

		}

		for (int i = 0; i < lstEnemyAttacking.Count; i++) {						// gameobject is a structure, damage taken
			// The base's collider sits on a child, so BaseStatus is looked up on the parent.
			if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].transform.parent.gameObject.GetComponent <BaseStatus> () != null) {
				lstEnemyAttacking[i].transform.parent.gameObject.GetComponent <BaseStatus> ().TakeDame (fDame, transform.position.y);
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}


				return;
			}
		}

		// This is reached only when nothing active is left in range, so the unit drops back to
		// walking.
		lstEnemyAttacking.Clear ();									// lstEnemyAttacking reset to empty

		thisGameObjectScript.isAttack = false;
		thisGameObjectScript.AnimationMove ();
	}


	void OnTriggerEnter2D(Collider2D col){

		if (this.gameObject.tag == "abc" || this.gameObject.tag == "Untagged") {			// safety check for untagged GamePlayObjects
			return;
		}
			
		if (!thisGameObjectScript.isLanded) {								// no collision if airborne
			return;
		}
				
		if (col.gameObject.tag == "stun" && gameObject.tag == "enemy") {			// trap for gameObject to run into
			thisGameObjectScript.Stuned (5);
		}
			
		// A unit whose range child is tagged allyRange registers enemies and the enemy base, and
		// the reverse for enemyRange. Duplicates are skipped.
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
			
		// Only units leaving range are removed here. Bases leaving do not touch the list.
		if ((col.gameObject.tag == "enemy" && childRange.tag == "allyRange") ||
			(col.gameObject.tag == "ally" && childRange.tag == "enemyRange")) {
			for (int i = 0; i < lstEnemyAttacking.Count; i++) {
				if (lstEnemyAttacking [i].gameObject == col.gameObject) {
					lstEnemyAttacking.RemoveAt (i);
					break;
				}
			}

			// Inactive entries still in the list do not keep attack mode on.
			for (int i = 0; i < lstEnemyAttacking.Count; i++) {
				if (lstEnemyAttacking [i].gameObject.activeInHierarchy) {
					return;
				}
			}

			thisGameObjectScript.isAttack = false;
		}
	}
}
