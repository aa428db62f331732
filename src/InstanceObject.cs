/*
 * Turns a tap on a slot button into a soldier or skill spawned under the pointer. Awake caches the
 * user's CharacterInfo and sets fLimit to 0, so GamePlayManager.instance must already exist.
 * InstanceObjects looks up the slot's soldier and its gold cost, and spawns it only when no
 * placement is in progress, the slot's overlay in Blacks is off, gold stays above zero after the
 * cost, and fLimit is under fMaxLimit. InstanceSkills does the same for skills using PK. Either
 * path records the slot's overlay in GamePlayManager and sets isTouch, which blocks further spawns
 * until it is cleared.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class InstanceObject : MonoBehaviour {
	GameObject spawnedObject;
	GameObject curSoldier;
	public GameObject[] Blacks;
	JSONObject jsonCharactersInfo;
	JSONObject jsonCharacter;
	string soldierName;
	float fGold;

	void Awake() {
		jsonCharactersInfo = GamePlayManager.instance.jsonUser ["CharacterInfo"];
		GamePlayManager.instance.fLimit = 0f;
	}

	public void InstanceObjects(float slotnumber) {
		AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Click character slot " + slotnumber.ToString());
		// Spawning is skipped only when isWin and isLose are both true; one flag alone does not
		// block it.
		if (GamePlayManager.instance.isWin == true && GamePlayManager.instance.isLose == true) {
			
		} else {
			if (!GamePlayManager.instance.isTouch) {
				// At "Tutorial" step 8 only slot 0 responds, and at step 9 only slot 1; at any
				// other value every slot does. The spawn code is the same in all three branches.
				if (ObscuredPrefs.GetInt ("Tutorial") == 8) {
					if (slotnumber == 0f) {
						soldierName = GamePlayManager.instance.arrCharacters[(int)GamePlayManager.instance.arrSlots [(int)slotnumber]].name;
						jsonCharacter = jsonCharactersInfo [soldierName];
						fGold = jsonCharacter ["Gold"].f;
						// The gold test is strict: with fGold 100, a soldier costing 100 is
						// refused and one costing 99 is allowed. Neither gold nor fLimit is
						// changed here.
						if (!Blacks[(int)slotnumber].activeInHierarchy && GamePlayManager.instance.fGold - fGold > 0 && GamePlayManager.instance.fLimit < GamePlayManager.instance.fMaxLimit) {
							// The soldier appears 0.5 units left of and above the pointer's world
							// position, at z 0.
							spawnedObject = (GameObject)Instantiate (GamePlayManager.instance.arrCharacters[(int)GamePlayManager.instance.arrSlots [(int)slotnumber]],new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - 0.5f,Camera.main.ScreenToWorldPoint(Input.mousePosition).y + 0.5f,0), Quaternion.identity);
							spawnedObject.SetActive (true);
							GamePlayManager.instance.curBlack = Blacks [(int)slotnumber];
							GamePlayManager.instance.isTouch = true;
						}
					}
				} else if (ObscuredPrefs.GetInt ("Tutorial") == 9) {
					if (slotnumber == 1f) {
						soldierName = GamePlayManager.instance.arrCharacters[(int)GamePlayManager.instance.arrSlots [(int)slotnumber]].name;
						jsonCharacter = jsonCharactersInfo [soldierName];
						fGold = jsonCharacter ["Gold"].f;
						if (!Blacks[(int)slotnumber].activeInHierarchy && GamePlayManager.instance.fGold - fGold > 0 && GamePlayManager.instance.fLimit < GamePlayManager.instance.fMaxLimit) {
							spawnedObject = (GameObject)Instantiate (GamePlayManager.instance.arrCharacters[(int)GamePlayManager.instance.arrSlots [(int)slotnumber]],new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - 0.5f,Camera.main.ScreenToWorldPoint(Input.mousePosition).y + 0.5f,0), Quaternion.identity);
							spawnedObject.SetActive (true);
							GamePlayManager.instance.curBlack = Blacks [(int)slotnumber];
							GamePlayManager.instance.isTouch = true;
						}
					}
				} else {
					soldierName = GamePlayManager.instance.arrCharacters[(int)GamePlayManager.instance.arrSlots [(int)slotnumber]].name;
					jsonCharacter = jsonCharactersInfo [soldierName];
					fGold = jsonCharacter ["Gold"].f;
					if (!Blacks[(int)slotnumber].activeInHierarchy && GamePlayManager.instance.fGold - fGold > 0 && GamePlayManager.instance.fLimit < GamePlayManager.instance.fMaxLimit) {
						spawnedObject = (GameObject)Instantiate (GamePlayManager.instance.arrCharacters[(int)GamePlayManager.instance.arrSlots [(int)slotnumber]],new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - 0.5f,Camera.main.ScreenToWorldPoint(Input.mousePosition).y + 0.5f,0), Quaternion.identity);
						spawnedObject.SetActive (true);
						GamePlayManager.instance.curBlack = Blacks [(int)slotnumber];
						GamePlayManager.instance.isTouch = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Skill slots 7 to 9 (slotnumber 6 to 8): enables the chosen skill at its level under the
	/// pointer, with the same guards as a soldier (no touch going on, overlay off, enough PK); the
	/// skill spends the PK and shows curBlackSkill when it lands.
	/// </summary>
	public void InstanceSkills(float slotnumber) {
		if (!GamePlayManager.instance.isTouch) {
			// The key is "Skill_" plus the slot's float value as text, so a slot value of 2 reads
			// "Skill_2".
			JSONObject jsonSkill = GamePlayManager.instance.jsonUser ["SkillInfo"] ["Skill_" + GamePlayManager.instance.arrSlots [(int)slotnumber].ToString ()];
			// PK uses >= 0, so a skill costing exactly the remaining PK is allowed.
			if (!Blacks[(int)slotnumber].activeInHierarchy && GamePlayManager.instance.fPK - jsonSkill ["PKUse"].f >= 0) {
				// arrSkills holds three levels per skill at index (skill - 1) * 3 + level - 1, so
				// skill 2 at level 3 picks index 5. Skills spawn at the pointer itself, without
				// the soldier offset.
				spawnedObject = (GameObject)Instantiate (GamePlayManager.instance.arrSkills[((int)GamePlayManager.instance.arrSlots [(int)slotnumber] - 1) * 3 + (int)jsonSkill ["Level"].f - 1],new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,Camera.main.ScreenToWorldPoint(Input.mousePosition).y,0), Quaternion.identity);
				spawnedObject.SetActive (true);
				// Skills record their overlay in curBlackSkill rather than curBlack, so soldier
				// and skill placements track separate overlays.
				GamePlayManager.instance.curBlackSkill = Blacks [(int)slotnumber];
				GamePlayManager.instance.isTouch = true;
			}
		}
	}
}
