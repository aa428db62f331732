/*
 * Keeps minimap markers for soldiers on three lanes. Awake stores the local distance from node1 to
 * node2 and sets the static instance. InstanceNodeAlly and InstanceNodeEnemy each reuse the first
 * inactive marker in their own list, or make a new one from the prefab and add it. A marker gets
 * the soldier as entity, its side's base x for the soldier's lane, the minimap as parent, a fixed
 * scale, and a lane-dependent local position starting at node1 for allies or node2 for enemies.
 * ChangeSide moves a soldier's enemy marker to the ally list with the ally sprite. distance2Base
 * and distance2Node are set here and not read in this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniMapController : MonoBehaviour {
	public static MiniMapController instance;
	public GameObject node1;
	public GameObject node2;
	public GameObject baseAllyBot;
	public GameObject baseEnemyBot;
	public GameObject baseAllyMid;
	public GameObject baseEnemyMid;
	public GameObject baseAllyTop;
	public GameObject baseEnemyTop;
	public Sprite imgAllyNode;
	public GameObject nodeAlly;
	public GameObject nodeEnemy;
	public float distance2Base;
	public float distance2Node;

	public List<GameObject> lstNodeAlly = new List<GameObject>();
	public List<GameObject> lstNodeEnemy = new List<GameObject>();

	void Awake() {
		// distance2Node uses the local positions of node1 and node2, while distance2Base is
		// measured between the world positions of a lane's two bases.
		distance2Node = Vector3.Distance (node1.transform.localPosition, node2.transform.localPosition);
		instance = this;
	}

	/// <summary>
	/// soldier must carry a CharacterStatus. strLane "Bot" and "Mid" pick those lanes; any other
	/// value falls to the Top lane.
	/// </summary>
	public void InstanceNodeAlly(GameObject soldier) {
		if (soldier.GetComponent<CharacterStatus> ().strLane == "Bot") {
			// distance2Base is overwritten on every call, so it holds the base distance for the
			// most recent soldier's lane only.
			distance2Base = Vector3.Distance (baseAllyBot.transform.position, baseEnemyBot.transform.position);
		} else if (soldier.GetComponent<CharacterStatus> ().strLane == "Mid") {
			distance2Base = Vector3.Distance (baseAllyMid.transform.position, baseEnemyMid.transform.position);
		} else {
			distance2Base = Vector3.Distance (baseAllyTop.transform.position, baseEnemyTop.transform.position);
		}
		for (int i = 0; i < lstNodeAlly.Count; i ++) {
			// A marker counts as free when it is inactive in the hierarchy; the first free one is
			// taken, and the method returns without growing the list.
			if (!lstNodeAlly [i].activeInHierarchy) {
				lstNodeAlly [i].SetActive (true);
				lstNodeAlly [i].GetComponent<NodeController> ().entity = soldier;
				if (soldier.GetComponent<CharacterStatus> ().strLane == "Bot") {
					lstNodeAlly [i].GetComponent<NodeController> ().posXBaseAlly = baseAllyBot.transform.position.x;
				} else if (soldier.GetComponent<CharacterStatus> ().strLane == "Mid") {
					lstNodeAlly [i].GetComponent<NodeController> ().posXBaseAlly = baseAllyMid.transform.position.x;
				} else {
					lstNodeAlly [i].GetComponent<NodeController> ().posXBaseAlly = baseAllyTop.transform.position.x;
				}
				// Parent and scale are reapplied to reused markers as well. Local y is -11.4 for
				// Bot, 1.5 for Mid and 12 for Top.
				lstNodeAlly [i].transform.parent = this.gameObject.transform;
				lstNodeAlly [i].transform.localScale = new Vector3 (60f, 60f, 60f);
				if (soldier.GetComponent<CharacterStatus> ().strLane == "Bot") {
					// Ally markers start at node1.x whether reused or new.
					lstNodeAlly [i].transform.localPosition = new Vector3 (node1.transform.localPosition.x, -11.4f, -5621.4f);
					lstNodeAlly [i].SetActive (true);
				} else if (soldier.GetComponent<CharacterStatus> ().strLane == "Mid") {
					lstNodeAlly [i].transform.localPosition = new Vector3 (node1.transform.localPosition.x, 1.5f, -5621.4f);
					lstNodeAlly [i].SetActive (true);
				} else {
					lstNodeAlly [i].transform.localPosition = new Vector3 (node1.transform.localPosition.x, 12f, -5621.4f);
					lstNodeAlly [i].SetActive (true);
				}
				return;
			}
		}
		// With no free marker, a new one is made from nodeAlly and given the same setup. It is
		// added to lstNodeAlly after placement, so later calls can reuse it once it is
		// deactivated.
		GameObject node = (GameObject)Instantiate (nodeAlly);
		node.GetComponent<NodeController> ().entity = soldier;
		if (soldier.GetComponent<CharacterStatus> ().strLane == "Bot") {
			node.GetComponent<NodeController> ().posXBaseAlly = baseAllyBot.transform.position.x;
		} else if (soldier.GetComponent<CharacterStatus> ().strLane == "Mid") {
			node.GetComponent<NodeController> ().posXBaseAlly = baseAllyMid.transform.position.x;
		} else {
			node.GetComponent<NodeController> ().posXBaseAlly = baseAllyTop.transform.position.x;
		}
		node.transform.parent = this.gameObject.transform;
		node.transform.localScale = new Vector3 (60f, 60f, 60f);
		if (soldier.GetComponent<CharacterStatus> ().strLane == "Bot") {
			node.transform.localPosition = new Vector3 (node1.transform.localPosition.x, -11.4f, -5621.4f);
			node.SetActive(true);
		} else if (soldier.GetComponent<CharacterStatus> ().strLane == "Mid") {
			node.transform.localPosition = new Vector3 (node1.transform.localPosition.x, 1.5f, -5621.4f);
			node.SetActive(true);
		} else {
			node.transform.localPosition = new Vector3 (node1.transform.localPosition.x, 12f, -5621.4f);
			node.SetActive(true);
		}
		lstNodeAlly.Add (node);
	}

	/// <summary>
	/// An enemy marker whose entity is this soldier gets imgAllyNode and moves from lstNodeEnemy to
	/// lstNodeAlly; its position and posXBaseAlly stay as they were. If no marker matches, nothing
	/// changes.
	/// </summary>
	public void ChangeSide(GameObject soldier) {
		for (int i = 0; i < lstNodeEnemy.Count; i ++) {
			if (lstNodeEnemy [i].GetComponent<NodeController> ().entity == soldier) {
				lstNodeEnemy [i].GetComponent<SpriteRenderer> ().sprite = imgAllyNode;
				lstNodeAlly.Add (lstNodeEnemy [i]);
				lstNodeEnemy.RemoveAt (i);
			}
		}
	}

	/// <summary>
	/// Enemy counterpart of InstanceNodeAlly: markers come from lstNodeEnemy or the nodeEnemy
	/// prefab, start at node2's x, and store the enemy base's x for the lane.
	/// </summary>
	public void InstanceNodeEnemy(GameObject soldier) {
		if (soldier.GetComponent<CharacterStatus> ().strLane == "Bot") {
			distance2Base = Vector3.Distance (baseAllyBot.transform.position, baseEnemyBot.transform.position);
		} else if (soldier.GetComponent<CharacterStatus> ().strLane == "Mid") {
			distance2Base = Vector3.Distance (baseAllyMid.transform.position, baseEnemyMid.transform.position);
		} else {
			distance2Base = Vector3.Distance (baseAllyTop.transform.position, baseEnemyTop.transform.position);
		}
		for (int i = 0; i < lstNodeEnemy.Count; i ++) {
			if (!lstNodeEnemy [i].activeInHierarchy) {
				lstNodeEnemy [i].SetActive (true);
				lstNodeEnemy [i].GetComponent<NodeController> ().entity = soldier;
				if (soldier.GetComponent<CharacterStatus> ().strLane == "Bot") {
					// For enemy markers, the field posXBaseAlly holds the enemy base's x.
					lstNodeEnemy [i].GetComponent<NodeController> ().posXBaseAlly = baseEnemyBot.transform.position.x;
				} else if (soldier.GetComponent<CharacterStatus> ().strLane == "Mid") {
					lstNodeEnemy [i].GetComponent<NodeController> ().posXBaseAlly = baseEnemyMid.transform.position.x;
				} else {
					lstNodeEnemy [i].GetComponent<NodeController> ().posXBaseAlly = baseEnemyTop.transform.position.x;
				}
				lstNodeEnemy [i].transform.parent = this.gameObject.transform;
				lstNodeEnemy [i].transform.localScale = new Vector3 (60f, 60f, 60f);
				if (soldier.GetComponent<CharacterStatus> ().strLane == "Bot") {
					lstNodeEnemy [i].transform.localPosition = new Vector3 (node2.transform.localPosition.x, -11.4f, -5621.4f);
					lstNodeEnemy [i].SetActive (true);
				} else if (soldier.GetComponent<CharacterStatus> ().strLane == "Mid") {
					lstNodeEnemy [i].transform.localPosition = new Vector3 (node2.transform.localPosition.x, 1.5f, -5621.4f);
					lstNodeEnemy [i].SetActive (true);
				} else {
					lstNodeEnemy [i].transform.localPosition = new Vector3 (node2.transform.localPosition.x, 12f, -5621.4f);
					lstNodeEnemy [i].SetActive (true);
				}
				return;
			}
		}
		// New enemy markers join lstNodeEnemy here, which is the list ChangeSide searches.
		GameObject node = (GameObject)Instantiate (nodeEnemy);
		node.GetComponent<NodeController> ().entity = soldier;
		if (soldier.GetComponent<CharacterStatus> ().strLane == "Bot") {
			node.GetComponent<NodeController> ().posXBaseAlly = baseEnemyBot.transform.position.x;
		} else if (soldier.GetComponent<CharacterStatus> ().strLane == "Mid") {
			node.GetComponent<NodeController> ().posXBaseAlly = baseEnemyMid.transform.position.x;
		} else {
			node.GetComponent<NodeController> ().posXBaseAlly = baseEnemyTop.transform.position.x;
		}
		node.transform.parent = this.gameObject.transform;
		node.transform.localScale = new Vector3 (60f, 60f, 60f);
		if (soldier.GetComponent<CharacterStatus> ().strLane == "Bot") {
			node.transform.localPosition = new Vector3 (node2.transform.localPosition.x, -11.4f, -5621.4f);
			node.SetActive(true);
		} else if (soldier.GetComponent<CharacterStatus> ().strLane == "Mid") {
			node.transform.localPosition = new Vector3 (node2.transform.localPosition.x, 1.5f, -5621.4f);
			node.SetActive(true);
		} else {
			node.transform.localPosition = new Vector3 (node2.transform.localPosition.x, 12f, -5621.4f);
			node.SetActive(true);
		}
		lstNodeEnemy.Add (node);
	}
}
