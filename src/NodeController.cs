using UnityEngine;

/// <summary>
/// Mini-map marker of one unit. MiniMapController places it on its lane's row and sets entity
/// and posXBaseAlly: the ally base x for ally markers, the enemy base x for enemy markers. Each
/// frame the marker's local x is the minimap end of that base (node1 for the ally base, node2 for
/// the enemy base) plus the unit's distance from the base, scaled by distance2Node /
/// distance2Base. For example, with node1 at 0, node2 at 100 and bases 20 apart, an ally 5 right
/// of its base sits at 25. The marker hides itself once its unit is gone, which frees it for
/// reuse.
/// </summary>
public class NodeController : MonoBehaviour {
	public GameObject entity;
	public float posXBaseAlly;

	void Update () {
		// Dead units are deactivated, not destroyed.
		if (entity == null || !entity.activeInHierarchy) {
			gameObject.SetActive (false);
			return;
		}
		MiniMapController miniMap = MiniMapController.instance;
		// An enemy marker moved to the ally side by ChangeSide keeps its enemy base x, so the
		// side is taken from the base, not from the list the marker is in.
		float fStartX;
		if (Mathf.Abs (posXBaseAlly - miniMap.baseAllyMid.transform.position.x) <= Mathf.Abs (posXBaseAlly - miniMap.baseEnemyMid.transform.position.x)) {
			fStartX = miniMap.node1.transform.localPosition.x;
		} else {
			fStartX = miniMap.node2.transform.localPosition.x;
		}
		Vector3 pos = transform.localPosition;
		pos.x = fStartX + (entity.transform.position.x - posXBaseAlly) * miniMap.distance2Node / miniMap.distance2Base;
		transform.localPosition = pos;
	}
}
