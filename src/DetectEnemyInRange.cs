using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on the Detector of the ring skills (SkillController_2_1_1, SkillController_2_1_2), which
/// has a trigger Collider2D the size of the aim ring. While the detector is on, lstEnemyInRange
/// holds each enemy unit inside the ring. The skill reads the list 0.2 s after landing and
/// clears it itself. ringDisplaySkill are the preset points on the ring where the skill shows its
/// effect when no enemy is inside.
/// </summary>
public class DetectEnemyInRange : MonoBehaviour {
	public List<GameObject> lstEnemyInRange = new List<GameObject> ();
	public GameObject[] ringDisplaySkill;

	void OnTriggerEnter2D (Collider2D col) {
		// Only a unit's body is tagged "enemy". Its "range" and "detectSkill" children are tagged
		// "enemyRange" and "enemyDetect", so each enemy is listed once, by the object that moves.
		if (col.gameObject.tag == "enemy" && !lstEnemyInRange.Contains (col.gameObject)) {
			lstEnemyInRange.Add (col.gameObject);
		}
	}

	void OnTriggerExit2D (Collider2D col) {
		// The tag is not checked here: a hypnotised unit is retagged "ally" before its collider
		// leaves, and must still come off the list.
		lstEnemyInRange.Remove (col.gameObject);
	}
}
