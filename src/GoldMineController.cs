/*
 * Enables the first inactive of effect[0] to effect[2] per call; if all three are active, nothing
 * happens.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldMineController : MonoBehaviour {
	public GameObject[] effect;
	public List<GameObject> lstFarmer = new List<GameObject>();

	public void DisplayHitEffect() {
		for (int i = 0; i < 3; i ++) {
			if (!effect[i].activeInHierarchy) {
				effect [i].SetActive (true);
				return;
			}
		}
	}
}
