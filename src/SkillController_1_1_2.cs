/*
 * A placeable skill marker drags with the held primary mouse button, and its ring tint shows
 * whether it lies inside a rectangle with fixed y limits and x limits offset from the two base
 * objects. A release inside locks it, enables detectSoldier, starts the effect coroutine and
 * deducts pkuse from GamePlayManager's fPK. A release outside just deactivates it. The coroutine
 * places six cached effect instances at six distinct offsets and then deactivates the marker,
 * which OnEnable resets for the next use.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;


public class SkillController_1_1_2 : MonoBehaviour {
	public GameObject effect, detectSoldier, imgRing;
	/// <summary>
	/// Resolved by name in Awake; a missing object makes Awake throw on .transform.
	/// </summary>
	Transform allyBase, enemyBase;

	/// <summary>
	/// Deducted from fPK on each successful landing; set in the inspector.
	/// </summary>
	[SerializeField]
	float pkuse;
	
	/// <summary>
	/// Each effect is instantiated the first time and afterwards moved and reactivated.
	/// </summary>
	GameObject effect_1, effect_2, effect_3, effect_4, effect_5, effect_6;

	/// <summary>
	/// Stays true from a valid release until OnEnable, freezing the marker's position and
	/// preventing a repeat deduction.
	/// </summary>
	bool isLanded;
	Transform thisGameObjectTransform;
	SpriteRenderer imgRingRenderer;

	void Awake ()
	{
		allyBase = GameObject.Find ("BG_1").transform;
		enemyBase = GameObject.Find ("BG_2").transform;
		thisGameObjectTransform = transform;
		imgRingRenderer = imgRing.GetComponent <SpriteRenderer> ();
	}

	/// <summary>
	/// Runs on each activation to reset landing, detector and ring state.
	/// </summary>
	void OnEnable ()
	{
		isLanded = false;
		detectSoldier.SetActive (false);
		imgRing.SetActive (true);
		imgRingRenderer.sortingLayerName = "Base";
		imgRingRenderer.sortingOrder = 10;
	}

	void Update ()
	{
		if (!isLanded) {
			if (Input.GetMouseButton (0)) {
				// The pointer's world x and y replace the position; z is kept.
				Vector3 position = thisGameObjectTransform.position;
				position.x = Camera.main.ScreenToWorldPoint (Input.mousePosition).x;
				position.y = Camera.main.ScreenToWorldPoint (Input.mousePosition).y;
				thisGameObjectTransform.position = position;
				
				// The valid area is y in [-1.4, 1.08] and x in [allyBase.x + 1.8, enemyBase.x -
				// 2.9]. For example, with the bases at -8 and 8, x must lie in [-6.2, 5.1]. The
				// same test runs again on release, so keep the two in step.
				if (thisGameObjectTransform.position.y >= -1.4f && thisGameObjectTransform.position.y <= 1.08f && thisGameObjectTransform.position.x >= allyBase.position.x + 1.8f && thisGameObjectTransform.position.x <= enemyBase.position.x - 2.9f) {
					imgRingRenderer.color = new Color (255f, 255f, 255f);
				} else {
					imgRingRenderer.color = new Color (255f, 0f, 0f);
				}
			}	

			if (Input.GetMouseButtonUp (0)) {
			
				// Cleared on every release, landed or not.
				GamePlayManager.instance.isTouch = false;

				if (thisGameObjectTransform.position.y >= -1.4f && 
					thisGameObjectTransform.position.y <= 1.08f && 
				    thisGameObjectTransform.position.x >= allyBase.position.x + 1.8f && 
				    thisGameObjectTransform.position.x <= enemyBase.position.x - 2.9f) {
				
					isLanded = true;
					detectSoldier.SetActive (true);
				
					// Only two layers are used: y at -0.3 or above gives Mid, anything lower gives
					// Bot. For example, y = -0.3 gives Mid and y = -0.5 gives Bot.
					if (thisGameObjectTransform.position.y >= -0.3f) {
						// StartCoroutine runs to the first yield immediately, so the first effect
						// appears before fPK is deducted.
						StartCoroutine (DelayDisplayEffect ("Mid"));
					} else {
						StartCoroutine (DelayDisplayEffect ("Bot"));
					}
				
					GamePlayManager.instance.curBlackSkill.SetActive (true);
					GamePlayManager.instance.fPK -= pkuse;
					if (!GamePlayManager.instance.useSkill) {
						GamePlayManager.instance.useSkill = true;
					}
				} else {
					// Release outside the area: no deduction, and the marker is deactivated for
					// reuse.
					gameObject.SetActive (false);
				}
			}
		}
	}

	
	/// <summary>
	/// Shows six effects at six different offsets around the landing point, 0.2 s apart, so the
	/// sequence takes 1.0 s; each effect's first child sprite is sorted onto the given layer.
	/// </summary>
	IEnumerator DelayDisplayEffect(string layer)
	{
		if (effect_1 == null) {
			Vector3 pos_1 = thisGameObjectTransform.position;
			// With the marker at (2.0, 0.5), this effect appears at (1.48, -0.08).
			pos_1.x = thisGameObjectTransform.position.x - 0.52f;
			pos_1.y = thisGameObjectTransform.position.y - 0.58f;
			// No parent is given, so the effect outlives this object's deactivation.
			effect_1 = (GameObject) Instantiate (effect, pos_1, Quaternion.identity);	
			effect_1.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		} else {
			Vector3 pos_1 = thisGameObjectTransform.position;
			pos_1.x = thisGameObjectTransform.position.x - 0.52f;
			pos_1.y = thisGameObjectTransform.position.y - 0.58f;
			effect_1.transform.position = pos_1;
			effect_1.SetActive (true);
			effect_1.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		}

		yield return new WaitForSeconds (0.2f);
		// The ring is hidden after the first effect has been shown for 0.2 s.
		imgRing.SetActive (false);

		if (effect_2 == null) {
			Vector3 pos_2 = thisGameObjectTransform.position;
			pos_2.x = thisGameObjectTransform.position.x + 0.23f;
			pos_2.y = thisGameObjectTransform.position.y + 0.64f;
			effect_2 = (GameObject) Instantiate (effect, pos_2, Quaternion.identity);	
			effect_2.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		} else {
			Vector3 pos_2 = thisGameObjectTransform.position;
			pos_2.x = thisGameObjectTransform.position.x + 0.23f;
			pos_2.y = thisGameObjectTransform.position.y + 0.64f;
			effect_2.transform.position = pos_2;
			effect_2.SetActive (true);
			effect_2.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		}

		yield return new WaitForSeconds (0.2f);

		if (effect_3 == null) {	
			Vector3 pos_3 = thisGameObjectTransform.position;
			pos_3.x = thisGameObjectTransform.position.x + 0.08f;
			pos_3.y = thisGameObjectTransform.position.y - 0.02f;
			effect_3 = (GameObject) Instantiate (effect, pos_3, Quaternion.identity);
			effect_3.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		} else {
			Vector3 pos_3 = thisGameObjectTransform.position;
			pos_3.x = thisGameObjectTransform.position.x + 0.08f;
			pos_3.y = thisGameObjectTransform.position.y - 0.02f;
			effect_3.transform.position = pos_3;
			effect_3.SetActive (true);
			effect_3.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		}

		yield return new WaitForSeconds (0.2f);

		if (effect_4 == null) {
			Vector3 pos_1 = thisGameObjectTransform.position;
			pos_1.x = thisGameObjectTransform.position.x + 0.59f;
			pos_1.y = thisGameObjectTransform.position.y - 0.56f;
			effect_4 = (GameObject) Instantiate (effect, pos_1, Quaternion.identity);
			effect_4.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		} else {
			Vector3 pos_1 = thisGameObjectTransform.position;
			pos_1.x = thisGameObjectTransform.position.x + 0.59f;
			pos_1.y = thisGameObjectTransform.position.y - 0.56f;
			effect_4.transform.position = pos_1;
			effect_4.SetActive (true);
			effect_4.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		}

		yield return new WaitForSeconds (0.2f);

		if (effect_5 == null) {
			Vector3 pos_2 = thisGameObjectTransform.position;
			pos_2.x = thisGameObjectTransform.position.x + 0.84f;
			pos_2.y = thisGameObjectTransform.position.y + 0.32f;
			effect_5 = (GameObject) Instantiate (effect, pos_2, Quaternion.identity);	
			effect_5.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		} else {
			Vector3 pos_2 = thisGameObjectTransform.position;
			pos_2.x = thisGameObjectTransform.position.x + 0.84f;
			pos_2.y = thisGameObjectTransform.position.y + 0.32f;
			effect_5.transform.position = pos_2;
			effect_5.SetActive (true);
			effect_5.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		}

		yield return new WaitForSeconds (0.2f);

		if (effect_6 == null) {	
			Vector3 pos_3 = thisGameObjectTransform.position;
			// This is the largest offset; with the marker at x = 2.0, the effect lands at x =
			// 0.86.
			pos_3.x = thisGameObjectTransform.position.x - 1.14f;
			pos_3.y = thisGameObjectTransform.position.y + 0.03f;
			effect_6 = (GameObject) Instantiate (effect, pos_3, Quaternion.identity);
			effect_6.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		} else {
			Vector3 pos_3 = thisGameObjectTransform.position;
			pos_3.x = thisGameObjectTransform.position.x - 1.14f;
			pos_3.y = thisGameObjectTransform.position.y + 0.03f;
			effect_6.transform.position = pos_3;
			effect_6.SetActive (true);
			effect_6.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		}

		// Ends the placement; OnEnable restores the initial state when the marker is reused.
		gameObject.SetActive (false);
	}
}
