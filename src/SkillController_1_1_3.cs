/*
 * Runs a drag-and-drop area skill. While the pointer is held, the object follows it, and the ring
 * turns white inside a placement zone and red outside it. Releasing inside the zone locks the
 * position, turns on the detector, charges GamePlayManager.instance.fPK and starts a timed
 * sequence of eighteen effect bursts around the drop point. Releasing outside the zone just
 * deactivates the object. Effect clones are made on the first cast and reused on later casts. The
 * object switches itself off when the sequence ends, so each cast begins with OnEnable.
 */
using UnityEngine;
using System.Collections;

public class SkillController_1_1_3 : MonoBehaviour {

    /// <summary>
    /// effect is the prefab cloned for every burst. detectSoldier stays off until a valid drop.
    /// imgRing is the placement marker: it is tinted while dragging and hidden 0.2 s into the burst
    /// sequence.
    /// </summary>
    public GameObject effect, detectSoldier, imgRing;
    /// <summary>
    /// Cached burst clones, filled the first time DelayDisplayEffect reaches each one, then moved
    /// and reactivated on later casts. Slots 10 to 18 reuse the offsets of slots 1 to 9 in the same
    /// order.
    /// </summary>
    GameObject effect_1, effect_2, effect_3, effect_4, effect_5, effect_6, effect_7, effect_8, effect_9, effect_10, effect_11, effect_12, effect_13, effect_14, effect_15, effect_16, effect_17, effect_18;
    /// <summary>
    /// Set only by a valid release. While it is true, Update neither follows the pointer nor
    /// handles another release; OnEnable clears it for the next cast.
    /// </summary>
    private bool isLanded;
    private Transform allyBase, enemyBase, thisGameObjectTransform;
    /// <summary>
    /// Amount taken from GamePlayManager.instance.fPK once per successful drop. It is set in the
    /// inspector, and a cancelled drop costs nothing.
    /// </summary>
    [SerializeField]
    private float pkuse;
    private SpriteRenderer imgRingRenderer;
    /// <summary>
    /// Caches the two base transforms that bound the placement zone horizontally. If no object
    /// named BG_1 or BG_2 exists, Find returns null and reading .transform throws.
    /// </summary>
    void Awake(){
        allyBase = GameObject.Find("BG_1").transform;
        enemyBase = GameObject.Find("BG_2").transform;
        thisGameObjectTransform = this.transform;
        imgRingRenderer = imgRing.GetComponent<SpriteRenderer>();
    }
    /// <summary>
    /// Resets the per-cast state on every activation, because the object is reused rather than
    /// destroyed. The ring is shown on the "Base" sorting layer at order 10, and the detector stays
    /// off until a valid drop.
    /// </summary>
    void OnEnable()
    {
        this.isLanded = false;
        this.detectSoldier.SetActive(false);
        this.imgRing.SetActive(true);
        this.imgRingRenderer.sortingLayerName = "Base";
        this.imgRingRenderer.sortingOrder = 10;
    }
	
	/// <summary>
	/// Runs only before landing. A held button drags the skill, and the release frame either
	/// commits the cast or cancels it.
	/// </summary>
	void Update () {

        if (!isLanded)
        {
            if (Input.GetMouseButton(0))
            {
                // Only x and y come from the pointer, so the object keeps its own z depth.
                Vector3 pos = this.thisGameObjectTransform.position;
                pos.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
                pos.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
                this.thisGameObjectTransform.position = pos;
                // Placement zone: y from -0.9 to 0.84, and x from 3.5 past the ally base to 1.8
                // short of the enemy base. For example, with bases at x = -8 and x = 8, x must lie
                // between -4.5 and 6.2.
                if ((this.thisGameObjectTransform.position.y >= -0.9f) && (this.thisGameObjectTransform.position.y <= 0.84f) && (this.thisGameObjectTransform.position.x >= (allyBase.position.x + 3.5f)) && (this.thisGameObjectTransform.position.x <= (enemyBase.position.x - 1.8f)))
                {
                    this.imgRingRenderer.color = new Color(255,255,255);
                }
                else {
                    this.imgRingRenderer.color = new Color(255, 0, 0);
                }
            }
            // Checks the zone again at the position left by the last drag frame, using the same
            // bounds as the tint test.
            if (Input.GetMouseButtonUp(0))
            {
                // The touch flag is cleared whether the drop succeeds or is cancelled.
                GamePlayManager.instance.isTouch = false;
                if ((this.thisGameObjectTransform.position.y >= -0.9f) && (this.thisGameObjectTransform.position.y <= 0.84f) && (this.thisGameObjectTransform.position.x >= (allyBase.position.x + 3.5f)) && (this.thisGameObjectTransform.position.x <= (enemyBase.position.x - 1.8f)))
                {
                    // Landing first stops further drag and release handling, then starts the
                    // effect sequence.
                    this.isLanded = true;
                    this.detectSoldier.SetActive(true);
                    // The coroutine runs to its first yield inside this call, so effect_1 is
                    // placed in this frame.
                    StartCoroutine(DelayDisplayEffect());                    
                    GamePlayManager.instance.curBlackSkill.SetActive(true);
                    // The cost is deducted only here, after the zone check passes.
                    GamePlayManager.instance.fPK -= pkuse;                  
                    if (!GamePlayManager.instance.useSkill)
                    {
                        GamePlayManager.instance.useSkill = true;
                    }
                }
                else {
                    // A drop outside the zone deactivates the skill without starting effects or
                    // charging fPK.
                    this.gameObject.SetActive(false);
                }
            }       
        }
        
	}
    /// <summary>
    /// Timed burst sequence anchored to the landed position, 0.2 s between steps. effect_1 appears
    /// at 0 s; 2 and 3 at 0.2 s; 4 at 0.4 s; 5 at 0.6 s; 6 and 7 at 0.8 s; 8 at 1.0 s; 9 and 10 at
    /// 1.2 s; 11 and 12 at 1.4 s; 13 at 1.6 s; 14 at 1.8 s; 15 and 16 at 2.0 s; 17 at 2.2 s; 18 at
    /// 2.4 s. Then the object turns itself off.
    /// </summary>
    IEnumerator DelayDisplayEffect() {
        // Each slot is instantiated once and afterwards only moved and reactivated, so later casts
        // make no new clones.
        if (effect_1 == null)
        {
            Vector3 pos_1 = this.thisGameObjectTransform.position;
            pos_1.x = this.thisGameObjectTransform.position.x - 0.3f;
            pos_1.y = this.thisGameObjectTransform.position.y - 0.06f;
            // Offset (-0.3, -0.06) from the drop point. Slot 10 repeats this same offset.
            this.effect_1 = (GameObject)Instantiate(effect, pos_1, Quaternion.identity);
        }
        else {
            Vector3 pos_1 = this.thisGameObjectTransform.position;
            pos_1.x = this.thisGameObjectTransform.position.x - 0.3f;
            pos_1.y = this.thisGameObjectTransform.position.y - 0.06f;
            this.effect_1.transform.position = pos_1;
            this.effect_1.SetActive(true);
        }
        // WaitForSeconds uses scaled time, so the spacing between bursts follows Time.timeScale.
        yield return new WaitForSeconds(0.2f);
        // Only effect_2 is null-checked, but this branch also fills effect_3. That is why the else
        // branch may treat effect_3 as existing whenever effect_2 does.
        if (effect_2 == null)
        {
            Vector3 pos_2 = this.thisGameObjectTransform.position;
            pos_2.x = this.thisGameObjectTransform.position.x + 1.2f;
            pos_2.y = this.thisGameObjectTransform.position.y - 0.77f;
            this.effect_2 = (GameObject)Instantiate(effect, pos_2, Quaternion.identity);

            Vector3 pos_3 = this.thisGameObjectTransform.position;
            pos_3.x = this.thisGameObjectTransform.position.x - 0.7f;
            pos_3.y = this.thisGameObjectTransform.position.y + 0.07f;
            this.effect_3 = (GameObject)Instantiate(effect, pos_3, Quaternion.identity);
        }
        else {
            Vector3 pos_2 = this.thisGameObjectTransform.position;
            pos_2.x = this.thisGameObjectTransform.position.x + 1.2f;
            pos_2.y = this.thisGameObjectTransform.position.y - 0.77f;
            this.effect_2.transform.position = pos_2;
            this.effect_2.SetActive(true);

            Vector3 pos_3 = this.thisGameObjectTransform.position;
            pos_3.x = this.thisGameObjectTransform.position.x - 0.7f;
            pos_3.y = this.thisGameObjectTransform.position.y + 0.07f;
            this.effect_3.transform.position = pos_3;
            this.effect_3.SetActive(true);
        }
        // The placement ring disappears once the first bursts are showing.
        this.imgRing.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        if (effect_4 == null)
        {
            Vector3 pos_4 = this.thisGameObjectTransform.position;
            pos_4.x = this.thisGameObjectTransform.position.x - 0.6f;
            pos_4.y = this.thisGameObjectTransform.position.y - 0.74f;
            this.effect_4 = (GameObject)Instantiate(effect, pos_4, Quaternion.identity);
        }
        else {
            Vector3 pos_4 = this.thisGameObjectTransform.position;
            pos_4.x = this.thisGameObjectTransform.position.x - 0.6f;
            pos_4.y = this.thisGameObjectTransform.position.y - 0.74f;
            this.effect_4.transform.position = pos_4;
            this.effect_4.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        if (effect_5 == null)
        {
            Vector3 pos_5 = this.thisGameObjectTransform.position;
            pos_5.x = this.thisGameObjectTransform.position.x + 0.9f;
            pos_5.y = this.thisGameObjectTransform.position.y + 0.69f;
            this.effect_5 = (GameObject)Instantiate(effect, pos_5, Quaternion.identity);
        }
        else {
            Vector3 pos_5 = this.thisGameObjectTransform.position;
            pos_5.x = this.thisGameObjectTransform.position.x + 0.9f;
            pos_5.y = this.thisGameObjectTransform.position.y + 0.69f;
            this.effect_5.transform.position = pos_5;
            this.effect_5.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        // Offset (0, -1.2) places this burst directly below the drop point.
        if (effect_6 == null)
        {
            Vector3 pos_6 = this.thisGameObjectTransform.position;
            pos_6.x = this.thisGameObjectTransform.position.x;
            // Same pairing as above: effect_6 and effect_7 are created together, so the effect_6
            // check stands for both slots.
            pos_6.y = this.thisGameObjectTransform.position.y - 1.2f;
            this.effect_6 = (GameObject)Instantiate(effect, pos_6, Quaternion.identity);

            Vector3 pos_7 = this.thisGameObjectTransform.position;
            pos_7.x = this.thisGameObjectTransform.position.x + 1.1f;
            pos_7.y = this.thisGameObjectTransform.position.y + 0.17f;
            this.effect_7 = (GameObject)Instantiate(effect, pos_7, Quaternion.identity);
        }
        else {
            Vector3 pos_6 = this.thisGameObjectTransform.position;
            pos_6.x = this.thisGameObjectTransform.position.x;
            pos_6.y = this.thisGameObjectTransform.position.y - 1.2f;
            this.effect_6.transform.position = pos_6;
            this.effect_6.SetActive(true);

            Vector3 pos_7 = this.thisGameObjectTransform.position;
            pos_7.x = this.thisGameObjectTransform.position.x + 1.1f;
            pos_7.y = this.thisGameObjectTransform.position.y + 0.17f;
            this.effect_7.transform.position = pos_7;
            this.effect_7.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        if (effect_8 == null)
        {
            Vector3 pos_8 = this.thisGameObjectTransform.position;
            pos_8.x = this.thisGameObjectTransform.position.x + 0.8f;
            pos_8.y = this.thisGameObjectTransform.position.y + 0.17f;
            this.effect_8 = (GameObject)Instantiate(effect, pos_8, Quaternion.identity);
        }
        else {
            Vector3 pos_8 = this.thisGameObjectTransform.position;
            pos_8.x = this.thisGameObjectTransform.position.x + 0.8f;
            pos_8.y = this.thisGameObjectTransform.position.y + 0.17f;
            this.effect_8.transform.position = pos_8;
            this.effect_8.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        if (effect_9 == null)
        {
            Vector3 pos_9 = this.thisGameObjectTransform.position;
            pos_9.x = this.thisGameObjectTransform.position.x - 1.8f;
            pos_9.y = this.thisGameObjectTransform.position.y + 0.1f;
            this.effect_9 = (GameObject)Instantiate(effect, pos_9, Quaternion.identity);
        }
        else {
            Vector3 pos_9 = this.thisGameObjectTransform.position;
            pos_9.x = this.thisGameObjectTransform.position.x - 1.8f;
            pos_9.y = this.thisGameObjectTransform.position.y + 0.1f;
            this.effect_9.transform.position = pos_9;
            this.effect_9.SetActive(true);
        }
        // Starts the second pass in the same frame as effect_9. It runs again through the first
        // pass's nine offsets, beginning with effect_1's.
        if (effect_10 == null)
        {
            Vector3 pos_1 = this.thisGameObjectTransform.position;
            pos_1.x = this.thisGameObjectTransform.position.x - 0.3f;
            pos_1.y = this.thisGameObjectTransform.position.y - 0.06f;
            this.effect_10 = (GameObject)Instantiate(effect, pos_1, Quaternion.identity);
        }
        else {
            Vector3 pos_1 = this.thisGameObjectTransform.position;
            pos_1.x = this.thisGameObjectTransform.position.x - 0.3f;
            pos_1.y = this.thisGameObjectTransform.position.y - 0.06f;
            this.effect_10.transform.position = pos_1;
            this.effect_10.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        // effect_11 and effect_12 are created together, so the effect_11 check stands for both
        // slots.
        if (effect_11 == null)
        {
            Vector3 pos_2 = this.thisGameObjectTransform.position;
            pos_2.x = this.thisGameObjectTransform.position.x + 1.2f;
            pos_2.y = this.thisGameObjectTransform.position.y - 0.77f;
            this.effect_11 = (GameObject)Instantiate(effect, pos_2, Quaternion.identity);

            Vector3 pos_3 = this.thisGameObjectTransform.position;
            pos_3.x = this.thisGameObjectTransform.position.x - 0.7f;
            pos_3.y = this.thisGameObjectTransform.position.y + 0.07f;
            this.effect_12 = (GameObject)Instantiate(effect, pos_3, Quaternion.identity);
        }
        else {
            Vector3 pos_2 = this.thisGameObjectTransform.position;
            pos_2.x = this.thisGameObjectTransform.position.x + 1.2f;
            pos_2.y = this.thisGameObjectTransform.position.y - 0.77f;
            this.effect_11.transform.position = pos_2;
            this.effect_11.SetActive(true);

            Vector3 pos_3 = this.thisGameObjectTransform.position;
            pos_3.x = this.thisGameObjectTransform.position.x - 0.7f;
            pos_3.y = this.thisGameObjectTransform.position.y + 0.07f;
            this.effect_12.transform.position = pos_3;
            this.effect_12.SetActive(true);
        }

        yield return new WaitForSeconds(0.2f);
        if (effect_13 == null)
        {
            Vector3 pos_4 = this.thisGameObjectTransform.position;
            pos_4.x = this.thisGameObjectTransform.position.x - 0.6f;
            pos_4.y = this.thisGameObjectTransform.position.y - 0.74f;
            this.effect_13 = (GameObject)Instantiate(effect, pos_4, Quaternion.identity);
        }
        else {
            Vector3 pos_4 = this.thisGameObjectTransform.position;
            pos_4.x = this.thisGameObjectTransform.position.x - 0.6f;
            pos_4.y = this.thisGameObjectTransform.position.y - 0.74f;
            this.effect_13.transform.position = pos_4;
            this.effect_13.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        if (effect_14 == null)
        {
            Vector3 pos_5 = this.thisGameObjectTransform.position;
            pos_5.x = this.thisGameObjectTransform.position.x + 0.9f;
            pos_5.y = this.thisGameObjectTransform.position.y + 0.69f;
            this.effect_14 = (GameObject)Instantiate(effect, pos_5, Quaternion.identity);
        }
        else {
            Vector3 pos_5 = this.thisGameObjectTransform.position;
            pos_5.x = this.thisGameObjectTransform.position.x + 0.9f;
            pos_5.y = this.thisGameObjectTransform.position.y + 0.69f;
            this.effect_14.transform.position = pos_5;
            this.effect_14.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        // effect_15 and effect_16 are also created as a pair, gated by the effect_15 check.
        if (effect_15 == null)
        {
            Vector3 pos_6 = this.thisGameObjectTransform.position;
            pos_6.x = this.thisGameObjectTransform.position.x;
            pos_6.y = this.thisGameObjectTransform.position.y - 1.2f;
            this.effect_15 = (GameObject)Instantiate(effect, pos_6, Quaternion.identity);

            Vector3 pos_7 = this.thisGameObjectTransform.position;
            pos_7.x = this.thisGameObjectTransform.position.x + 1.1f;
            pos_7.y = this.thisGameObjectTransform.position.y + 0.17f;
            this.effect_16 = (GameObject)Instantiate(effect, pos_7, Quaternion.identity);
        }
        else {
            Vector3 pos_6 = this.thisGameObjectTransform.position;
            pos_6.x = this.thisGameObjectTransform.position.x;
            pos_6.y = this.thisGameObjectTransform.position.y - 1.2f;
            this.effect_15.transform.position = pos_6;
            this.effect_15.SetActive(true);

            Vector3 pos_7 = this.thisGameObjectTransform.position;
            pos_7.x = this.thisGameObjectTransform.position.x + 1.1f;
            pos_7.y = this.thisGameObjectTransform.position.y + 0.17f;
            this.effect_16.transform.position = pos_7;
            this.effect_16.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        if (effect_17 == null)
        {
            Vector3 pos_8 = this.thisGameObjectTransform.position;
            pos_8.x = this.thisGameObjectTransform.position.x + 0.8f;
            pos_8.y = this.thisGameObjectTransform.position.y + 0.17f;
            this.effect_17 = (GameObject)Instantiate(effect, pos_8, Quaternion.identity);
        }
        else {
            Vector3 pos_8 = this.thisGameObjectTransform.position;
            pos_8.x = this.thisGameObjectTransform.position.x + 0.8f;
            pos_8.y = this.thisGameObjectTransform.position.y + 0.17f;
            this.effect_17.transform.position = pos_8;
            this.effect_17.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        if (effect_18 == null)
        {
            Vector3 pos_9 = this.thisGameObjectTransform.position;
            pos_9.x = this.thisGameObjectTransform.position.x - 1.8f;
            pos_9.y = this.thisGameObjectTransform.position.y + 0.1f;
            this.effect_18 = (GameObject)Instantiate(effect, pos_9, Quaternion.identity);
        }
        else {
            Vector3 pos_9 = this.thisGameObjectTransform.position;
            pos_9.x = this.thisGameObjectTransform.position.x - 1.8f;
            pos_9.y = this.thisGameObjectTransform.position.y + 0.1f;
            this.effect_18.transform.position = pos_9;
            this.effect_18.SetActive(true);
        }
        // Deactivating the object ends the cast. It also stops this coroutine, so a deactivation
        // earlier in the sequence skips any bursts not yet shown.
        this.gameObject.SetActive(false);
    }
}
