/*
 * A placeable skill marker follows the pointer while the primary mouse button is held and tints
 * its ring to show whether the spot lies inside an allowed rectangle. The rectangle's vertical
 * limits are fixed; its horizontal limits are offsets from the two base objects found in Awake.
 * Releasing inside the rectangle locks the marker, turns on detectSoldier, deducts pkuse from the
 * shared GamePlayManager fPK and starts a coroutine that shows six effect instances one after
 * another. Releasing outside only deactivates the object. OnEnable resets the state on each reuse,
 * and the coroutine's final deactivation means each enable handles a single placement.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;


public class SkillController_1_1_1 : MonoBehaviour {
	public GameObject effect, detectSoldier, imgRing;
	/// <summary>
	/// Looked up by name in Awake; if either object is missing, reading .transform on the null
	/// result throws.
	/// </summary>
	Transform allyBase, enemyBase;

	/// <summary>
	/// Set in the inspector and subtracted from fPK once per successful landing.
	/// </summary>
	[SerializeField]
	float pkuse;

	/// <summary>
	/// These are cached across activations: each one is instantiated on first use, then later uses
	/// move it and reactivate it.
	/// </summary>
	GameObject effect_1, effect_2, effect_3, effect_4, effect_5, effect_6;

	/// <summary>
	/// Becomes true on a valid release and stays true until OnEnable, so the marker stops following
	/// the pointer and fPK is not deducted twice.
	/// </summary>
	bool isLanded;
	Transform thisGameobjectTransform;
	SpriteRenderer imgRingSpriteRenderer;


	/// <summary>
	/// Awake runs once, before the first OnEnable, so the cached renderer is ready when OnEnable
	/// uses it.
	/// </summary>
	void Awake ()
	{
		allyBase = GameObject.Find ("BG_1").transform;
		enemyBase = GameObject.Find ("BG_2").transform;
		thisGameobjectTransform = transform;
		imgRingSpriteRenderer = imgRing.GetComponent<SpriteRenderer> ();
	}

	/// <summary>
	/// Runs on every activation, so a reused marker starts unlanded with the ring visible and the
	/// detector off.
	/// </summary>
	void OnEnable ()
	{
		isLanded = false;
		detectSoldier.SetActive (false);
		imgRing.SetActive (true);
		imgRingSpriteRenderer.sortingLayerName = "Base";
		imgRingSpriteRenderer.sortingOrder = 10;
	}

	void Update ()
	{
		if (!isLanded)
		{
			if (Input.GetMouseButton (0))
			{	
				// Only x and y follow the pointer; z is kept from the current position.
				Vector3 position = thisGameobjectTransform.position;
				position.x = Camera.main.ScreenToWorldPoint (Input.mousePosition).x;
				position.y = Camera.main.ScreenToWorldPoint (Input.mousePosition).y;
				thisGameobjectTransform.position = position;

				// The valid area is y in [-1.74, 1.43] and x in [allyBase.x + 1.3, enemyBase.x -
				// 1.9]. For example, with the bases at x = -8 and x = 8, x must lie in [-6.7,
				// 6.1]. The release check below repeats this test, so change both together.
				if (thisGameobjectTransform.position.y >= -1.74f && thisGameobjectTransform.position.y <= 1.43f && thisGameobjectTransform.position.x >= allyBase.position.x + 1.3f && thisGameobjectTransform.position.x <= enemyBase.position.x - 1.9f) {
					imgRingSpriteRenderer.color = new Color (255f, 255f, 255f);
				} else {
					imgRingSpriteRenderer.color = new Color (255f, 0f, 0f);
				}

			}	

			if (Input.GetMouseButtonUp (0))
			{
				// The touch flag is cleared on every release, whether or not the marker lands.
				GamePlayManager.instance.isTouch = false;

				// The test uses the last position set while the button was held, so a release
				// outside the area never lands.
				if (thisGameobjectTransform.position.y >= -1.74f && 
					thisGameobjectTransform.position.y <= 1.43f && 
					thisGameobjectTransform.position.x >= allyBase.position.x + 1.3f && 
					thisGameobjectTransform.position.x <= enemyBase.position.x - 1.9f)
				{
					isLanded = true;
					detectSoldier.SetActive (true);

					GamePlayManager.instance.curBlackSkill.SetActive (true);
					GamePlayManager.instance.fPK -= pkuse;
					if (!GamePlayManager.instance.useSkill) {
						GamePlayManager.instance.useSkill = true;
					}

					// The y value picks the effects' sorting layer: 0.63 or above gives Top, -0.45
					// up to 0.63 gives Mid, and anything lower gives Bot. For example, y = 0.0
					// gives Mid and y = -1.0 gives Bot.
					if (thisGameobjectTransform.position.y >= 0.63f) {
						StartCoroutine (DelayDisplayEffect ("Top"));
					} else if (thisGameobjectTransform.position.y >= -0.45f) {
						StartCoroutine (DelayDisplayEffect ("Mid"));
					} else {
						StartCoroutine (DelayDisplayEffect ("Bot"));
					}

					// If the stored tutorial step is 11, it advances to 12 and hides the tutorial
					// finger.
					if (ObscuredPrefs.GetInt ("Tutorial") == 11) {
						ObscuredPrefs.SetInt ("Tutorial", 12);
						TutorialController.instance.DisableFinger ();
					}
				}
				else {
					// An invalid release deactivates the marker without deducting fPK.
					gameObject.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Spawns six effects at three offsets, used twice in the same order. The pauses are 0.2, 0.2,
	/// 0.2, 0.2 and 0.1 seconds, so the sequence lasts 0.9 s. The position cannot change meanwhile
	/// because isLanded stops dragging.
	/// </summary>
	IEnumerator DelayDisplayEffect(string layer)
	{
		if (effect_1 == null) {
			// With the marker at (2.0, 0.5), this effect appears at (1.45, 0.44).
			Vector3 pos_1 = thisGameobjectTransform.position;
			pos_1.x = thisGameobjectTransform.position.x - 0.55f;
			pos_1.y = thisGameobjectTransform.position.y - 0.06f;
			// The effect is instantiated without a parent, so it stays active after this object
			// deactivates.
			effect_1 = (GameObject) Instantiate (effect, pos_1, Quaternion.identity);
			effect_1.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		} else {
			Vector3 pos_1 = thisGameobjectTransform.position;
			pos_1.x = thisGameobjectTransform.position.x - 0.55f;
			pos_1.y = thisGameobjectTransform.position.y - 0.06f;
			effect_1.transform.position = pos_1;
			effect_1.SetActive (true);
			effect_1.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		}

		yield return new WaitForSeconds (0.2f);
		// The ring is hidden only after the first effect has been shown for 0.2 s.
		imgRing.SetActive (false);

		if (effect_2 == null) {
			Vector3 pos_2 = thisGameobjectTransform.position;
			pos_2.x = thisGameobjectTransform.position.x - 0.03f;
			pos_2.y = thisGameobjectTransform.position.y - 0.41f;
			effect_2 = (GameObject) Instantiate (effect, pos_2, Quaternion.identity);
			effect_2.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		} else {
			Vector3 pos_2 = thisGameobjectTransform.position;
			pos_2.x = thisGameobjectTransform.position.x - 0.03f;
			pos_2.y = thisGameobjectTransform.position.y - 0.41f;
			effect_2.transform.position = pos_2;
			effect_2.SetActive (true);
			effect_2.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		}

		yield return new WaitForSeconds (0.2f);		

		if (effect_3 == null) {
			Vector3 pos_3 = thisGameobjectTransform.position;
			pos_3.x = thisGameobjectTransform.position.x + 0.40f;
			pos_3.y = thisGameobjectTransform.position.y + 0.13f;
			effect_3 = (GameObject) Instantiate (effect, pos_3, Quaternion.identity);
			effect_3.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		} else {
			Vector3 pos_3 = thisGameobjectTransform.position;
			pos_3.x = thisGameobjectTransform.position.x + 0.40f;
			pos_3.y = thisGameobjectTransform.position.y + 0.13f;
			effect_3.transform.position = pos_3;
			effect_3.SetActive (true);
			effect_3.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		}

		yield return new WaitForSeconds (0.2f);

		// Effects 4 to 6 reuse the offsets of effects 1 to 3.
		if (effect_4 == null) {
			Vector3 pos_1 = thisGameobjectTransform.position;
			pos_1.x = thisGameobjectTransform.position.x - 0.55f;
			pos_1.y = thisGameobjectTransform.position.y - 0.06f;
			effect_4 = (GameObject) Instantiate (effect, pos_1, Quaternion.identity);
			effect_4.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		} else {
			Vector3 pos_1 = thisGameobjectTransform.position;
			pos_1.x = thisGameobjectTransform.position.x - 0.55f;
			pos_1.y = thisGameobjectTransform.position.y - 0.06f;
			effect_4.transform.position = pos_1;
			effect_4.SetActive (true);
			effect_4.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		}

		yield return new WaitForSeconds (0.2f);

		if (effect_5 == null) {
			Vector3 pos_2 = thisGameobjectTransform.position;
			pos_2.x = thisGameobjectTransform.position.x - 0.03f;
			pos_2.y = thisGameobjectTransform.position.y - 0.41f;
			effect_5 = (GameObject) Instantiate (effect, pos_2, Quaternion.identity);
			effect_5.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		} else {
			Vector3 pos_2 = thisGameobjectTransform.position;
			pos_2.x = thisGameobjectTransform.position.x - 0.03f;
			pos_2.y = thisGameobjectTransform.position.y - 0.41f;
			effect_5.transform.position = pos_2;
			effect_5.SetActive (true);
			effect_5.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		}

		yield return new WaitForSeconds (0.1f);

		if (effect_6 == null) {
			Vector3 pos_3 = thisGameobjectTransform.position;
			pos_3.x = thisGameobjectTransform.position.x + 0.40f;
			pos_3.y = thisGameobjectTransform.position.y + 0.13f;
			effect_6 = (GameObject) Instantiate (effect, pos_3, Quaternion.identity);
			effect_6.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		} else {
			Vector3 pos_3 = thisGameobjectTransform.position;
			pos_3.x = thisGameobjectTransform.position.x + 0.40f;
			pos_3.y = thisGameobjectTransform.position.y + 0.13f;
			effect_6.transform.position = pos_3;
			effect_6.SetActive (true);
			effect_6.transform.GetChild (0).GetComponent <SpriteRenderer> ().sortingLayerName = layer;
		}

		// Deactivating ends the placement; the next OnEnable resets the state for reuse.
		gameObject.SetActive (false);
	}

}
