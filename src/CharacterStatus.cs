/*
 * Holds one soldier's combat stats, loaded from a JSON record picked by spawn position and object
 * name, and runs its life: it follows the mouse until dropped on a lane, then runs stun, hold and
 * slow timers, and dies when HP runs out. Awake picks the record and caches references once;
 * OnEnable reloads stats from that record on every activation, so a deactivated soldier comes back
 * fresh. Update handles placement before landing and status timers after it, and OnTriggerEnter2D
 * supplies the lane objects that placement highlights. Other code calls TakeDame, Healing, Stuned,
 * Held, Slowed and hypnosis, and this class updates the GamePlayManager singleton's ally list,
 * gold, unit limit and kill counters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CharacterStatus : MonoBehaviour {
	public float fDame;
	public float fHP;
	public float fSpeed;
	public float fArmor;
	public float fSpeedDefault;
	public float fStartingHP;
	/// <summary>
	/// TakeDame compares this against a roll from 1 to 99; only rolls strictly between 1 and this
	/// value count as a miss.
	/// </summary>
	public float fBlockingPercent;
	public float fMoreDamePercent;
	public float fStunPercent;
	public float fSlowPercent;
	/// <summary>
	/// Set true in OnEnable; Slowed reads it to choose the animator speed.
	/// </summary>
	public bool isMove;
	public bool isAttack;
	public bool isStuned;
	public bool isIdle;
	public bool isDead;
	public bool isSlowed;
	/// <summary>
	/// False while the soldier is being dragged, which is when Update runs the placement branch;
	/// true once dropped on a lane, and cleared again by Dead.
	/// </summary>
	public bool isLanded;
	/// <summary>
	/// One of "Bot", "Mid" or "Top", set on landing and used as the sorting layer for body parts
	/// and floating texts.
	/// </summary>
	public string strLane;
	public GameObject healthBar;
	public GameObject effectDame;
	public GameObject effectBlood;
	/// <summary>
	/// Charged through LostGold the first time this soldier lands and is added to the ally list.
	/// </summary>
	public float fGold;
	/// <summary>
	/// Every entry needs a SpriteRenderer, because landing sets the sorting layer and order on each
	/// one.
	/// </summary>
	public GameObject[] arrBodyParts;

	/// <summary>
	/// Durations in seconds (first three) and the Time.time each state began (last three); Update
	/// ends a state once the elapsed time reaches its duration.
	/// </summary>
	protected float fTimeStuned;
	protected float fTimeHeld;
	protected float fTimeSlow;
	protected float fTimelineStun;
	protected float fTimelineHold;
	protected float fTimelineSlow;

	/// <summary>
	/// Reusable pools: an inactive entry is reused before a new one is instantiated, so a pool only
	/// grows when every entry is still showing.
	/// </summary>
	private List<GameObject> lstEffectBlood = new List<GameObject> ();
	private List<GameObject> lstEffectDame = new List<GameObject>();
	/// <summary>
	/// Set false only in Awake, so once this object has been found in the ally list it is never
	/// charged gold again.
	/// </summary>
	private bool isInList;
	/// <summary>
	/// Lane drop markers by index: 0 Bot, 1 Mid, 2 Top.
	/// </summary>
	private GameObject[] StartingPosition;
	/// <summary>
	/// Null until the soldier's collider touches the matching lane; the highlight logic in Update
	/// checks these before using the cached sprites.
	/// </summary>
	private GameObject LaneBot;
	private GameObject LaneTop;
	private GameObject LaneMid;
	/// <summary>
	/// Zero means the five-second delay for "Spliter" deaths has not started yet.
	/// </summary>
	private float fTimeStartingDead;
	private JSONObject jsonUser;
	private JSONObject jsonCharacterInfo;
	private JSONObject jsonThisSoldierInfo;
	private String strGameobjectTag;
	private AudioSource[] thisAudio;
	public GameObject effectStun;

	/// <summary>
	/// Taken from the second AudioSource, so the object needs at least two.
	/// </summary>
	private AudioSource audioDead;
	private Transform soldierTransform;
	/// <summary>
	/// The first child of effectStun; its sortingOrder is also given to floating texts so they draw
	/// at the same depth.
	/// </summary>
	private SpriteRenderer effectRender;
	private Transform childRange;
	private Transform childDetectSkill;
	/// <summary>
	/// Looked up only for names containing "Boomer"; TakeDame reads it only for those names.
	/// </summary>
	private Transform childBoomerThan;
	private SpriteRenderer laneBotSprite;
	private SpriteRenderer laneMidSprite;
	private SpriteRenderer laneTopSprite;
	public Animator anim;

	// Use this for initialization
	void Awake () {
		anim = gameObject.GetComponent<Animator> ();
		jsonUser = GamePlayManager.instance.jsonUser;
		// Side is chosen by spawn point: x >= 18 and y >= -1.8 reads "EnemyInfo", anything else
		// "CharacterInfo". For example (20, -1) is an enemy, but (20, -2) reads the ally table.
		if (gameObject.transform.position.x >= 18 && gameObject.transform.position.y >= -1.8f) {
			jsonCharacterInfo = jsonUser ["EnemyInfo"];
		} else {
			jsonCharacterInfo = jsonUser ["CharacterInfo"];
		}
		// The record must exist under the trimmed object name; every later stat read goes through
		// this cached record.
		jsonThisSoldierInfo = jsonCharacterInfo [GetObjectName ()];

		// Speed values are read once here, while damage, HP, armor and gold are reloaded in every
		// OnEnable.
		fSpeed = jsonThisSoldierInfo ["Speed"].f;
		fSpeedDefault = jsonThisSoldierInfo ["SpeedDefault"].f;
		StartingPosition = new GameObject[3];
		StartingPosition [0] = GameObject.Find ("posInstanceLaneBot");
		StartingPosition [1] = GameObject.Find ("posInstanceLaneMid");
		StartingPosition [2] = GameObject.Find ("posInstanceLaneTop");
		isInList = false;

		//Get Reference
		thisAudio = gameObject.GetComponents<AudioSource> ();
		audioDead = thisAudio [1];
		soldierTransform = transform;
		// effectStun must have at least one child carrying a SpriteRenderer.
		effectRender = effectStun.transform.GetChild (0).GetComponent<SpriteRenderer>();
		childRange = soldierTransform.FindChild ("range");
		childDetectSkill = soldierTransform.FindChild ("detectSkill");
		if (gameObject.name.Contains ("Boomer")) {
			childBoomerThan = soldierTransform.FindChild ("than");
		}
	}

	/// <summary>
	/// Runs after Awake and again each time the object is reactivated, restoring full HP and stats
	/// from the cached record and hiding the health bar until the first hit.
	/// </summary>
	void OnEnable() {
		isLanded = false;
		isDead = false;
		fTimeStartingDead = 0;
		isMove = true;
		fDame = jsonThisSoldierInfo ["Dame"].f;
		fStartingHP = fHP = jsonThisSoldierInfo ["HP"].f;
		healthBar.transform.localScale = new Vector3 (fHP/fStartingHP, 1, 1);
		fArmor = jsonThisSoldierInfo ["Armor"].f;
		fGold = jsonThisSoldierInfo ["Gold"].f;
		healthBar.transform.parent.gameObject.SetActive (false);
		AnimationIdle ();
	}

	// Update is called once per frame
	void Update () {
		// After a win or loss the only work left is silencing the death sound; placement and
		// timers stop.
		if (GamePlayManager.instance.isWin || GamePlayManager.instance.isLose) {
			if (audioDead.isPlaying) {
				audioDead.Stop ();
			}
		} else {
			if (!isLanded) {
				if (Input.GetMouseButton (0)) {
					Vector3 posSoldier = soldierTransform.position;
					// The soldier is drawn 0.2 units right of and above the pointer's world
					// position.
					posSoldier.x = Camera.main.ScreenToWorldPoint (Input.mousePosition).x + 0.2f;
					posSoldier.y = Camera.main.ScreenToWorldPoint (Input.mousePosition).y + 0.2f;
					soldierTransform.position = posSoldier;

					// Lane bands by y: Bot -2.09 to -1.41, Mid -1.42 to -0.29, Top -0.3 to 0.77.
					// The bands overlap by 0.01 and the first match wins, so y = -1.415 counts as
					// Bot. Only the lane under the soldier is lit, and only among the lanes it has
					// already touched.
					if (soldierTransform.position.y >= -2.09f && soldierTransform.position.y <= -1.41f) {
						if (LaneBot != null && LaneMid != null && LaneTop != null) {
							laneBotSprite.enabled = true;
							laneMidSprite.enabled = false;
							laneTopSprite.enabled = false;
						} else if (LaneBot != null && LaneMid == null) {
							laneBotSprite.enabled = true;
						} else if (LaneBot != null && LaneMid != null) {
							laneBotSprite.enabled = true;
							laneMidSprite.enabled = false;
						}
					} else if (soldierTransform.position.y >= -1.42 && soldierTransform.position.y <= -0.29f) {
						if (LaneBot != null && LaneMid != null && LaneTop != null) {
							laneBotSprite.enabled = false;
							laneMidSprite.enabled = true;
							laneTopSprite.enabled = false;
						} else if (LaneBot != null && LaneMid != null && LaneTop == null) {
							laneBotSprite.enabled = false;
							laneMidSprite.enabled = true;
						}
					} else if (soldierTransform.position.y >= -0.3f && soldierTransform.position.y <= 0.77f) {
						if (LaneBot != null && LaneMid != null && LaneTop != null) {
							laneBotSprite.enabled = false;
							laneMidSprite.enabled = false;
							laneTopSprite.enabled = true;
						}
					} else {
						// Outside every band, highlights are cleared only when all three lanes are
						// known.
						if (LaneBot != null && LaneMid != null && LaneTop != null) {
							laneBotSprite.enabled = false;
							laneMidSprite.enabled = false;
							laneTopSprite.enabled = false;
						}
					}
				}

				// On release the touch flag and all highlights are cleared, then the soldier snaps
				// to a lane if its y lies in a band.
				if (Input.GetMouseButtonUp (0)) {
					GamePlayManager.instance.isTouch = false;
					if (LaneBot != null) {
						laneBotSprite.enabled = false;
					}
					if (LaneMid != null) {
						laneMidSprite.enabled = false;
					}
					if (LaneTop != null) {
						laneTopSprite.enabled = false;
					}
					// Same bands as during the drag, so the lit lane is the one the soldier lands
					// on.
					if (soldierTransform.position.y >= -2.09f && soldierTransform.position.y <= -1.41f) {
						isLanded = true;
						Vector3 vecPosSoldier = new Vector3 ();
						// Snaps to 0.04 left of and 0.33 below the Bot marker.
						vecPosSoldier.x = StartingPosition [0].transform.position.x - 0.04f;
						vecPosSoldier.y = StartingPosition [0].transform.position.y - 0.33f;
						soldierTransform.position = vecPosSoldier;

						// Linear scan so a soldier already in the ally list is neither added nor
						// charged again.
						for (int i = 0; i < GamePlayManager.instance.lstAlly.Count; i++) {
							if (gameObject == GamePlayManager.instance.lstAlly [i]) {
								isInList = true;
								break;
							}
						}

						if (!isInList) {
							GamePlayManager.instance.lstAlly.Add (gameObject);
							GamePlayManager.instance.LostGold (fGold);
						}
							
						strLane = "Bot";
						GamePlayManager.instance.curBlack.SetActive(true);
						for (int i = 0; i < arrBodyParts.Length; i ++) {
							arrBodyParts [i].GetComponent<SpriteRenderer> ().sortingLayerName = strLane;
							// Adds 13 per unit already on the field (allies other than this one
							// plus enemies) so later units draw above earlier ones. With 2 allies
							// including this one and 3 enemies that is (2-1+3)*13 = 52. Since it
							// adds to the current order, a reused soldier keeps its earlier offset
							// and gains another.
							arrBodyParts [i].GetComponent<SpriteRenderer> ().sortingOrder += (GamePlayManager.instance.lstAlly.Count - 1 + GamePlayManager.instance.lstEnemy.Count)*13;
						}
						effectRender.sortingLayerName = strLane;
						// Places the stun icon just above the body parts: with 5 parts and the
						// offset of 52 above, the order is 57.
						effectRender.sortingOrder = arrBodyParts.Length + (GamePlayManager.instance.lstAlly.Count - 1 + GamePlayManager.instance.lstEnemy.Count)*13;
						// Tags switch to the ally set on landing.
						gameObject.tag = "ally";
						childRange.gameObject.tag = "allyRange";
						childDetectSkill.gameObject.tag = "allyDetect";
						// One more unit counts toward the limit; Dead takes it back off for
						// allies.
						GamePlayManager.instance.fLimit ++;
						//instance nodeMiniMap
						MiniMapController.instance.InstanceNodeAlly(gameObject);

						//Detect Tutorial 
						if (ObscuredPrefs.GetInt("Tutorial") == 8) {
							TutorialController.instance.DisableFinger ();
						} else if (ObscuredPrefs.GetInt("Tutorial") == 9) {
							TutorialController.instance.DisableFinger ();
							ObscuredPrefs.SetInt("Tutorial", 10);
							Invoke ("EffectTutorialSkill", 1f);
							Invoke ("EndEffectWatch", 1.5f);
						}
					} else if (soldierTransform.position.y >= -1.42 && soldierTransform.position.y <= -0.29f) {
						isLanded = true;
						Vector3 vecPosSoldier = new Vector3 ();
						vecPosSoldier.x = StartingPosition [1].transform.position.x - 0.04f;
						vecPosSoldier.y = StartingPosition [1].transform.position.y - 0.33f;
						soldierTransform.position = vecPosSoldier;
						for (int i = 0; i < GamePlayManager.instance.lstAlly.Count; i++) {
							if (gameObject == GamePlayManager.instance.lstAlly [i]) {
								isInList = true;
								break;
							}
						}
						if (!isInList) {
							GamePlayManager.instance.lstAlly.Add (gameObject);
							GamePlayManager.instance.LostGold (fGold);
						}

						strLane = "Mid";
						GamePlayManager.instance.curBlack.SetActive(true);
						for (int i = 0; i < arrBodyParts.Length; i ++) {
							arrBodyParts [i].GetComponent<SpriteRenderer> ().sortingLayerName = strLane;
							arrBodyParts [i].GetComponent<SpriteRenderer> ().sortingOrder += (GamePlayManager.instance.lstAlly.Count - 1 + GamePlayManager.instance.lstEnemy.Count)*13;
						}
						effectRender.sortingLayerName = strLane;
						effectRender.sortingOrder = arrBodyParts.Length + (GamePlayManager.instance.lstAlly.Count - 1 + GamePlayManager.instance.lstEnemy.Count)*13;
						gameObject.tag = "ally";
						childRange.gameObject.tag = "allyRange";
						childDetectSkill.gameObject.tag = "allyDetect";
						GamePlayManager.instance.fLimit ++;
						MiniMapController.instance.InstanceNodeAlly(gameObject);

						//Detect Tutorial 
						if (ObscuredPrefs.GetInt("Tutorial") == 8) {
							TutorialController.instance.DisableFinger ();
						} else if (ObscuredPrefs.GetInt("Tutorial") == 9) {
							TutorialController.instance.DisableFinger ();
							ObscuredPrefs.SetInt("Tutorial", 10);
							Invoke ("EffectTutorialSkill", 1f);
							Invoke ("EndEffectWatch", 1.5f);
						}
					} else if (soldierTransform.position.y >= -0.3f && soldierTransform.position.y <= 0.77f) {
						isLanded = true;
						Vector3 vecPosSoldier = new Vector3 ();
						vecPosSoldier.x = StartingPosition [2].transform.position.x - 0.04f;
						vecPosSoldier.y = StartingPosition [2].transform.position.y - 0.33f;
						soldierTransform.position = vecPosSoldier;
						for (int i = 0; i < GamePlayManager.instance.lstAlly.Count; i++) {
							if (gameObject == GamePlayManager.instance.lstAlly [i]) {
								isInList = true;
								break;
							}
						}
						if (!isInList) {
							GamePlayManager.instance.lstAlly.Add (gameObject);
							GamePlayManager.instance.LostGold (fGold);
						}
						strLane = "Top";
						GamePlayManager.instance.curBlack.SetActive(true);
						for (int i = 0; i < arrBodyParts.Length; i ++) {
							arrBodyParts [i].GetComponent<SpriteRenderer> ().sortingLayerName = strLane;
							arrBodyParts [i].GetComponent<SpriteRenderer> ().sortingOrder += (GamePlayManager.instance.lstAlly.Count - 1 + GamePlayManager.instance.lstEnemy.Count)*13;
						}
						effectRender.sortingLayerName = strLane;
						effectRender.sortingOrder = arrBodyParts.Length + (GamePlayManager.instance.lstAlly.Count - 1 + GamePlayManager.instance.lstEnemy.Count)*13;
						gameObject.tag = "ally";
						childRange.gameObject.tag = "allyRange";
						childDetectSkill.gameObject.tag = "allyDetect";
						GamePlayManager.instance.fLimit ++;
						MiniMapController.instance.InstanceNodeAlly(gameObject);

						//Detect Tutorial 
						if (ObscuredPrefs.GetInt("Tutorial") == 8) {
							TutorialController.instance.DisableFinger ();
						} else if (ObscuredPrefs.GetInt("Tutorial") == 9) {
							TutorialController.instance.DisableFinger ();
							ObscuredPrefs.SetInt("Tutorial", 10);
							Invoke ("EffectTutorialSkill", 1f);
							Invoke ("EndEffectWatch", 1.5f);
						}
					} else {
						// Dropped outside every band: added to the ally list with no duplicate
						// check and no gold charge, then deactivated without landing.
						GamePlayManager.instance.lstAlly.Add (gameObject);
						gameObject.SetActive (false);
					}
				}
			} else {
				// After landing only one state is handled per frame, in the order death, stun,
				// hold, slow, so a slow that expires during a stun is only cleared once the stun
				// ends.
				if (fHP <= 0) {
					if (gameObject.tag == "enemy") {
					} else {
						// Any soldier not tagged "enemy" raises the soldierDead flag.
						if (!GamePlayManager.instance.soldierDead) {
							GamePlayManager.instance.soldierDead = true;
						}
					}
					// Most soldiers die on the first frame with HP at or below zero; the
					// animator's isDead bool keeps the collider disabling and death sound from
					// repeating each frame.
					if (!gameObject.name.Contains ("Spliter")) {
						isDead = true;
						if (!anim.GetBool ("isDead")) {
							DisableGameObjectBoxcollider2D ();
							AnimationDead ();
						}
					} else {
						// "Spliter" soldiers wait: the first frame records the time, and death
						// starts once more than 5 s have passed. HP hitting 0 at t = 10 means
						// death at the first frame after t = 15.
						if (fTimeStartingDead == 0) {
							fTimeStartingDead = Time.time;
						} else if(Time.time - fTimeStartingDead > 5f){
							isDead = true;
							if (!anim.GetBool ("isDead")) {
								DisableGameObjectBoxcollider2D ();
								AnimationDead ();
							}
						}
					}
				} else if (isStuned) {
					// Stuned(3) at t = 12 ends on the first frame with Time.time >= 15.
					if (Time.time - fTimelineStun >= fTimeStuned) {
						isStuned = false;
						effectStun.SetActive (false);
					}
				} else if (isIdle) {
					if (Time.time - fTimelineHold >= fTimeHeld) {
						isIdle = false;
					}
				} else if (isSlowed) {
					if (Time.time - fTimelineSlow >= fTimeSlow) {
						isSlowed = false;
						// Restores normal animator speed after the slow.
						anim.speed = 1;
					}
				}
			}
		}
	}

	void EffectTutorialSkill() {
		GamePlayManager.instance.isMoveRight = true;
	}

	void EndEffectWatch() {
		GamePlayManager.instance.isMoveRight = false;
	}

	/// <summary>
	/// Shows the health bar (for "Boomer" names only while the "than" child is active), rolls for a
	/// miss, otherwise takes damage minus armor and shows a floating number plus a hit effect.
	/// Reusing a pooled effect returns from the method early.
	/// </summary>
	public void TakeDame(float dameTaken) {
		if (gameObject.name.Contains ("Boomer")) {
			if (childBoomerThan.gameObject.activeInHierarchy) {
				healthBar.transform.parent.gameObject.SetActive (true);
			}
		} else {
			healthBar.transform.parent.gameObject.SetActive (true);
		}
		// The integer overload returns 1 to 99; the value is only stored as a float.
		float fPercent = UnityEngine.Random.Range (1, 100);

		// With fBlockingPercent 20, rolls 2 to 19 miss, 18 of the 99 possible values; a roll of 1
		// never misses, and a value of 2 or less never produces a miss.
		if (fPercent > 1 && fPercent < this.fBlockingPercent) {
			// A miss shows "Miss" in a pooled text and returns, so no hit effect plays.
			if (lstEffectBlood.Count != 0) {
				for (int i = 0; i < lstEffectBlood.Count; i++) {
					if (!lstEffectBlood [i].activeInHierarchy) {
						lstEffectBlood [i].transform.GetChild(0).gameObject.GetComponent<tk2dTextMesh> ().text = "Miss";
						lstEffectBlood [i].transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().renderer.sortingLayerName = strLane;
						lstEffectBlood [i].transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().renderer.sortingOrder = effectRender.sortingOrder;
						lstEffectBlood [i].transform.position = new Vector3 (transform.position.x, transform.position.y + 1.2f, transform.position.z);
						lstEffectBlood [i].SetActive (true);
						return;
					}
				}
				// Every pooled text is still active, so a new one is created and added to the
				// pool.
				GameObject effect = (GameObject)Instantiate (effectBlood, new Vector3 (transform.position.x, transform.position.y + 1.2f, transform.position.z), Quaternion.identity);
				effect.transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ().renderer.sortingLayerName = strLane;
				effect.transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ().renderer.sortingOrder = effectRender.sortingOrder;
				effect.transform.GetChild (0).gameObject.GetComponent<tk2dTextMesh> ().text = "Miss";
				effect.SetActive (true);
				lstEffectBlood.Add (effect);
			} else {
				GameObject effect = (GameObject)Instantiate (effectBlood, new Vector3 (transform.position.x, transform.position.y + 1.2f, transform.position.z), Quaternion.identity);
				effect.transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ().renderer.sortingLayerName = strLane;
				effect.transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ().renderer.sortingOrder = effectRender.sortingOrder;
				effect.transform.GetChild (0).gameObject.GetComponent<tk2dTextMesh> ().text = "Miss";
				effect.SetActive (true);
				lstEffectBlood.Add (effect);
			}
		} else {
			// Armor is subtracted flat: 30 damage against 12 armor removes 18 HP and shows "18".
			// Damage at or below armor leaves HP unchanged and shows only the hit effect.
			if (dameTaken - this.fArmor > 0) {
				fHP = fHP - (dameTaken - this.fArmor);
				// The bar is clamped at zero width when HP goes negative; HP itself is not
				// clamped.
				if (fHP >= 0) {
					healthBar.transform.localScale = new Vector3 (fHP / fStartingHP, 1, 1);
				} else {
					healthBar.transform.localScale = new Vector3 (0, 1, 1);
				}
				if (lstEffectBlood.Count != 0) {
					bool isInstance = true;
					for (int i = 0; i < lstEffectBlood.Count; i++) {
						if (!lstEffectBlood [i].activeInHierarchy) {
							lstEffectBlood [i].transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ().renderer.sortingLayerName = strLane;
							lstEffectBlood [i].transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ().renderer.sortingOrder = effectRender.sortingOrder;
							lstEffectBlood [i].transform.GetChild (0).gameObject.GetComponent<tk2dTextMesh> ().text = (dameTaken - this.fArmor).ToString ();
							lstEffectBlood [i].transform.position = new Vector3 (transform.position.x, transform.position.y + 1.2f, transform.position.z);
							lstEffectBlood [i].SetActive (true);
							isInstance = false;
							break;
						}
					}
					if (isInstance) {
						GameObject effect = (GameObject)Instantiate (effectBlood, new Vector3 (transform.position.x, transform.position.y + 1.2f, transform.position.z), Quaternion.identity);
						effect.transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ().renderer.sortingLayerName = strLane;
						effect.transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ().renderer.sortingOrder = effectRender.sortingOrder;
						effect.transform.GetChild (0).gameObject.GetComponent<tk2dTextMesh> ().text = (dameTaken - this.fArmor).ToString ();
						effect.SetActive (true);
						lstEffectBlood.Add (effect);
					}
				} else {
					GameObject effect = (GameObject)Instantiate (effectBlood, new Vector3 (transform.position.x, transform.position.y + 1.2f, transform.position.z), Quaternion.identity);
					effect.transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ().renderer.sortingLayerName = strLane;
					effect.transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ().renderer.sortingOrder = effectRender.sortingOrder;
					effect.transform.GetChild (0).gameObject.GetComponent<tk2dTextMesh> ().text = (dameTaken - this.fArmor).ToString ();
					effect.SetActive (true);
					lstEffectBlood.Add (effect);
				}

				// The hit effect pool is reused the same way, and reuse returns from the method.
				if (lstEffectDame.Count != 0) {
					for (int i = 0; i < lstEffectDame.Count; i++) {
						if (!lstEffectDame [i].activeInHierarchy) {
							lstEffectDame [i].SetActive (true);
							return;
						}
					}
					// A new hit effect is parented to the soldier at local (0.2, 1, 0), with its
					// scale divided by the parent's x scale to offset it: a parent x scale of 0.5
					// gives a local scale of 0.6.
					GameObject effect = (GameObject)Instantiate (effectDame);
					effect.transform.parent = gameObject.transform;
					effect.transform.localPosition = new Vector3 (0.2f, 1f, 0f);
					effect.transform.localScale = Vector3.one*0.3f/effect.transform.parent.transform.localScale.x;
					effect.SetActive (true);
					lstEffectDame.Add (effect);
				} else {
					GameObject effect = (GameObject)Instantiate (effectDame);
					effect.transform.parent = gameObject.transform;
					effect.transform.localPosition = new Vector3 (0.2f, 1f, 0f);
					effect.transform.localScale = Vector3.one*0.3f/effect.transform.parent.transform.localScale.x;
					effect.SetActive (true);
					lstEffectDame.Add (effect);
				}
			} else {
				// Damage absorbed by armor still plays the hit effect.
				if (lstEffectDame.Count != 0) {
					for (int i = 0; i < lstEffectDame.Count; i++) {
						if (!lstEffectDame [i].activeInHierarchy) {
							lstEffectDame [i].SetActive (true);
							return;
						}
					}
					GameObject effect = (GameObject)Instantiate (effectDame);
					effect.transform.parent = gameObject.transform;
					effect.transform.localPosition = new Vector3 (0.2f, 1f, 0f);
					effect.transform.localScale = Vector3.one*0.3f/effect.transform.parent.transform.localScale.x;
					effect.SetActive (true);
					lstEffectDame.Add (effect);
				} else {
					GameObject effect = (GameObject)Instantiate (effectDame);
					effect.transform.parent = gameObject.transform;
					effect.transform.localPosition = new Vector3 (0.2f, 1f, 0f);
					effect.transform.localScale = Vector3.one*0.3f/effect.transform.parent.transform.localScale.x;
					effect.SetActive (true);
					lstEffectDame.Add (effect);
				}
				return;
			}
		}
	}

	/// <summary>
	/// Healing is capped at the starting HP: 80 of 100 plus 50 gives 100. The bar is rescaled from
	/// the result.
	/// </summary>
	public void Healing(float heal) {
		fHP = fHP + heal;
		if (fHP > fStartingHP) {
			fHP = fStartingHP;
		}
		healthBar.transform.localScale = new Vector3 (fHP/fStartingHP, 1, 1);
	}

	/// <summary>
	/// Switches to idle and shows the stun icon; calling it again restarts the timer with the new
	/// whole-second duration.
	/// </summary>
	public void Stuned(int timeStun) {
		AnimationIdle ();
		effectStun.SetActive (true);
		isStuned = true;
		fTimeStuned = timeStun;
		fTimelineStun = Time.time;
	}

	/// <summary>
	/// Same as a stun but without the icon, using the isIdle flag and its own timer.
	/// </summary>
	public void Held(int timeHold) {
		AnimationIdle ();
		isIdle = true;
		fTimeHeld = timeHold;
		fTimelineHold = Time.time;
	}

	/// <summary>
	/// Slows the animator to 0.75 only when isMove is set; Update restores speed 1 when the timer
	/// runs out.
	/// </summary>
	public void Slowed(int timeslow) {
		isSlowed = true;
		fTimelineSlow = Time.time;
		fTimeSlow = timeslow;
		if (isMove) {
			anim.speed = 0.75f;
		} else {
			anim.speed = 1;
		}
	}

	/// <summary>
	/// An ally's death raises fPK by 10, capped at fMaxPK, and frees a unit slot; any other death
	/// counts as a kill. Flags are cleared and the object and its range child are retagged "abc"
	/// before the object is deactivated for reuse.
	/// </summary>
	void Dead() {
		if (gameObject.tag == "ally") {
			GamePlayManager.instance.soldierDead = true;
			GamePlayManager.instance.fPK += 10f;
			if (GamePlayManager.instance.fPK > GamePlayManager.instance.fMaxPK) {
				GamePlayManager.instance.fPK = GamePlayManager.instance.fMaxPK;
			}
			GamePlayManager.instance.fLimit --;
		} else {
			GamePlayManager.instance.killCount ++;
		}
		isAttack = false;
		isStuned = false;
		isLanded = false;
		isIdle = false;
		isSlowed = false;
		gameObject.tag = "abc";
		gameObject.transform.FindChild ("range").gameObject.tag = "abc";
		AnimationIdle ();
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Moves an enemy to the ally side: retags it and its range child, updates the minimap and unit
	/// count, and resets its rotation after 0.8 s.
	/// </summary>
	public void hypnosis(){
		gameObject.tag = "ally";
		gameObject.transform.FindChild ("range").gameObject.tag = "allyRange";
		Invoke ("TurnAround", 0.8f);
		MiniMapController.instance.ChangeSide(gameObject);
		GamePlayManager.instance.fLimit ++;
	}

	void TurnAround(){
		transform.eulerAngles = new Vector3 (0, 0, 0);
	}

	/*-------------------------animation control--------------------------*/
	public void AnimationMove() {
		// Plays the walk at the speed ratio: Speed 1.5 with SpeedDefault 1 plays 1.5 times faster.
		anim.speed = fSpeed / fSpeedDefault;
		anim.SetBool ("isAttack", false);
		anim.SetBool ("isMove", true);
		anim.SetBool ("isIdle", false);
		anim.SetBool ("isDead", false);
		anim.SetBool ("isWin", false);
	}
	/// <summary>
	/// Like the other animation methods, sets a speed and exactly one of the five animator bools
	/// true.
	/// </summary>
	public void AnimationAttack() {
		anim.speed = 1;
		anim.SetBool ("isAttack", true);
		anim.SetBool ("isMove", false);
		anim.SetBool ("isIdle", false);
		anim.SetBool ("isDead", false);
		anim.SetBool ("isWin", false);
	}
	public void AnimationIdle() {
		anim.speed = 1;
		anim.SetBool ("isAttack", false);
		anim.SetBool ("isMove", false);
		anim.SetBool ("isIdle", true);
		anim.SetBool ("isDead", false);
		anim.SetBool ("isWin", false);
	}
	/// <summary>
	/// Also hides the health bar and plays the death sound only when sound is on.
	/// </summary>
	public void AnimationDead() {
		healthBar.transform.parent.gameObject.SetActive (false);

		if (GamePlayManager.instance.isOnSound) {
			audioDead.Play ();
		} else {
			if (audioDead.isPlaying) {
				audioDead.Stop ();
			}
		}

		anim.speed = 1;
		anim.SetBool ("isAttack", false);
		anim.SetBool ("isMove", false);
		anim.SetBool ("isIdle", false);
		anim.SetBool ("isDead", true);
		anim.SetBool ("isWin", false);
	}
	public void AnimationWin() {
		anim.speed = 1;
		anim.SetBool ("isAttack", false);
		anim.SetBool ("isMove", false);
		anim.SetBool ("isIdle", false);
		anim.SetBool ("isDead", false);
		anim.SetBool ("isWin", true);
	}

	//get JsonTag object for look up info
	string GetObjectName(){
		// Cuts at the first "(", so "Name(Clone)" gives "Name". A space before the "(" stays in
		// the key.
		if (this.gameObject.name.Contains ("(")) {
			return this.gameObject.name.Substring(0, this.gameObject.name.IndexOf("("));
		} else {
			return this.gameObject.name;
		}
	}

	/// <summary>
	/// The object must carry a BoxCollider2D.
	/// </summary>
	void DisableGameObjectBoxcollider2D(){
		gameObject.GetComponent<BoxCollider2D> ().enabled = false;
	}

	/// <summary>
	/// Records lane objects by exact name and caches each sprite once; they are never cleared here,
	/// so a lane stays known once touched.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.name == "LaneBot") {
			LaneBot = col.gameObject;
			if (laneBotSprite == null) {
				laneBotSprite = LaneBot.GetComponent<SpriteRenderer> ();
			}
		} else if (col.gameObject.name == "LaneTop") {
			LaneTop = col.gameObject;
			if (laneTopSprite == null) {
				laneTopSprite = LaneTop.GetComponent<SpriteRenderer> ();
			}
		} else if (col.gameObject.name == "LaneMid") {
			LaneMid = col.gameObject;
			if (laneMidSprite == null) {
				laneMidSprite = LaneMid.GetComponent<SpriteRenderer> ();
			}
		}
	}
}
