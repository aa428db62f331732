/*
 * Drives a unit that walks right and collects opposing characters and bases into the shared
 * lstEnemyAttacking list through its trigger callbacks. Each Attack call hits one of those
 * entries, preferring characters over bases, and clears the list and returns to walking when no
 * valid entry is left. Trigger enter and stay set thisGameObjectScript.isAttack, and exit clears
 * it once no active entry remains. A single effect instance is reused at each hit point.
 */
using UnityEngine;


public class MageController : CharacterControllerManager {

	/// <summary>
	/// Prefab cloned once into effect_1; later hits only move and reactivate that one clone.
	/// </summary>
	public GameObject effect;
	private GameObject effect_1;
	private bool isBlow;
	private GameObject closestEnemyAttacking;

	/// <summary>
	/// Slowed units move at three quarters speed: with fSpeed 10 that is 10*0.2=2 units per second
	/// normally and 1.5 when slowed.
	/// </summary>
	public override void Move(){
		if (thisGameObjectScript.isSlowed){
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.75f * 0.2f * Time.deltaTime);
		} else {
			thisGameObjectTransform.Translate (Vector3.right * fSpeed * 0.2f * Time.deltaTime);
		}

	}

	void Attack(){
		bool isDameCharacter = false;

		isBlow = false;
		// USE CHILD OBJECT IN LIST
		for (int i = 0; i < lstEnemyAttacking.Count; i++) {
			if (lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].GetComponent <CharacterStatus> () != null) {
				// Damage is fDame plus the target's own fArmor, so with fDame 20 and fArmor 5
				// TakeDame receives 25.
				lstEnemyAttacking [i].GetComponent<CharacterStatus> ().TakeDame (fDame + lstEnemyAttacking [i].GetComponent<CharacterStatus> ().fArmor);
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}

				if (!isBlow) {
					if (effect_1 != null) {
						effect_1.transform.position = new Vector3 (lstEnemyAttacking [i].transform.position.x, lstEnemyAttacking [i].transform.position.y, lstEnemyAttacking [i].transform.position.z);
						effect_1.SetActive (true);
						isBlow = true;
					} else {
						effect_1 = (GameObject)Instantiate (effect, new Vector3 (lstEnemyAttacking [i].transform.position.x, lstEnemyAttacking [i].transform.position.y, lstEnemyAttacking [i].transform.position.z), Quaternion.identity);
						effect_1.SetActive (true);
						isBlow = true;
					}
				}

				isDameCharacter = true;
				// Returning here means each call hits only the first active character in list
				// order.
				return;
			}
		}

		for (int i = 0; i < lstEnemyAttacking.Count; i++) {
			// Bases are reached only when no active character was found; the hit goes to the
			// BaseStatus on the entry's parent, passing this unit's y position.
			if (!isDameCharacter && lstEnemyAttacking [i].gameObject.activeInHierarchy && lstEnemyAttacking [i].transform.parent.gameObject.GetComponent <BaseStatus> () != null) {
				lstEnemyAttacking[i].transform.parent.gameObject.GetComponent <BaseStatus> ().TakeDame (fDame, transform.position.y);
				if (GamePlayManager.instance.isOnSound) {
					audioAttack.Play ();
				} else if (audioAttack.isPlaying) {
					audioAttack.Stop ();
				}

				if (!isBlow) {
					if (effect_1 != null) {
						effect_1.transform.position = new Vector3 (lstEnemyAttacking [i].transform.position.x, lstEnemyAttacking [i].transform.position.y, lstEnemyAttacking [i].transform.position.z);
						effect_1.SetActive (true);
						isBlow = true;
					} else {
						effect_1 = (GameObject)Instantiate (effect, new Vector3 (lstEnemyAttacking [i].transform.position.x, lstEnemyAttacking [i].transform.position.y, lstEnemyAttacking [i].transform.position.z), Quaternion.identity);
						effect_1.SetActive (true);
						isBlow = true;
					}
				}

				return;
			}
		}

		// No valid target is left, so the list is emptied and the unit switches back to walking.
		if (!isDameCharacter) {
			lstEnemyAttacking.Clear ();

			thisGameObjectScript.isAttack = false;
			thisGameObjectScript.AnimationMove ();

		}
	}

	void OnTriggerEnter2D(Collider2D col){

		if (this.gameObject.tag == "abc" || this.gameObject.tag == "Untagged") {			// safety check for untagged GamePlayObjects
			return;
		}

		if (col.gameObject.tag == "stun" && gameObject.tag == "enemy") {			// trap for gameObject to run into
			thisGameObjectScript.Stuned (5);
		}

		// Targets count only when their tag opposes the range child's tag, for example an enemy
		// against allyRange; this handler does not check isLanded.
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

	void OnTriggerStay2D(Collider2D col){
		if (this.gameObject.tag == "abc" || this.gameObject.tag == "Untagged") {			// safety check for untagged GamePlayObjects
			return;
		}

		// Because && binds tighter than ||, isLanded guards only the enemy/allyRange pair, and the
		// other pairs register even while airborne. Re-adding on every step puts targets back
		// after Attack has cleared the list.
		if (thisGameObjectScript.isLanded && col.gameObject.tag == "enemy" && childRange.tag == "allyRange" || 
			(col.gameObject.tag == "ally" && childRange.tag == "enemyRange") || 
			(col.gameObject.tag == "allyBase" && childRange.tag == "enemyRange") || 
			(col.gameObject.tag == "enemyBase" && childRange.tag == "allyRange")) {
			if (!lstEnemyAttacking.Contains (col.gameObject)) {
				lstEnemyAttacking.Add  (col.gameObject);
			}
			if (!thisGameObjectScript.isAttack){
				thisGameObjectScript.isAttack = true;
			}
		}

	}

	void OnTriggerExit2D(Collider2D col){

		if (this.gameObject.tag == "abc" || this.gameObject.tag == "Untagged") {			// safety check for untagged GamePlayObjects
			return;
		}

		// Only characters leaving are handled here, matched against the tag of the child named
		// range; bases leave the list only when Attack clears it.
		if (col.gameObject.tag == "enemy" && transform.FindChild ("range").tag == "allyRange" ||
			(col.gameObject.tag == "ally" && transform.FindChild ("range").tag == "enemyRange")) {
			for (int i = 0; i < lstEnemyAttacking.Count; i++) {
				if (lstEnemyAttacking [i].gameObject == col.gameObject) {
					lstEnemyAttacking.RemoveAt (i);
					break;
				}
			}

			// Entries that are inactive do not keep the unit attacking.
			for (int i = 0; i < lstEnemyAttacking.Count; i++) {
				if (lstEnemyAttacking [i].gameObject.activeInHierarchy) {
					return;
				}
			}

			thisGameObjectScript.isAttack = false;
		}
	}
}
