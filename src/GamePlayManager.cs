/*
 * Holds match and player state shared through the static instance, which survives scene loads.
 * OnEnable loads the saved "UserInfo" and "Setting" JSON from ObscuredPrefs, caches their
 * sub-objects, copies counters, money, stars, base limits and settings into fields, and resets
 * gold and PK to 100. With no "UserInfo" key it does nothing and leaves instance unset. SaveInfo
 * writes the fields back into the cached JSON and stores both strings again. Gold and PK are spent
 * through guarded methods, mineral effects come from a reuse pool, CheckReward reports unclaimed
 * rewards from stored data, and EffectCountToTarget animates a number in a Text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GamePlayManager : MonoBehaviour {
	public static GamePlayManager instance;

	public GameObject[] arrCharacters;
	public GameObject[] arrSkills;
	public Sprite[] arrSoldierSprites;
	public Sprite[] arrSkillSprites;
	public Sprite imgLock;
	public Sprite imgLockSkill;

	public int mapNumber;
	public float killCount;
	public float loseCount;
	public float WinCount;
	public float UpgradeCount;
	public bool soldierDead;
	public bool useSkill;
	public bool isReplay;
	public bool isOnMusic;
	public bool isOnSound;
	public bool isOnVibration;
	public bool isMoveRight;
	public bool isMoveLeft;

	public List<GameObject> lstAlly = new List<GameObject> ();
	public List<GameObject> lstEnemy = new List<GameObject> ();
	List<GameObject> lstMineralEffect = new List<GameObject> ();

	public GameObject curBlack;
	public GameObject curBlackSkill;
	public float[] arrSlots;

	public float fMaxLimit;
	public float fLimit;
	public float fGold;
	public float fPK;
	public float fMaxPK;
	public float gameMoney;
	public float fStars;

	public bool isWin;
	public bool isLose;
	public bool isTouch;
	public bool isJustOpen;
	public bool isCameraShake;

	public JSONObject jsonUser;
	public JSONObject jsonSlotInfo;
	public JSONObject jsonRewarInfo;
	public JSONObject jsonSetting;
	public JSONObject jsonBase;


	/// <summary>
	/// Awake runs once for this object; FinishGamePlay sets isJustOpen to false before reloading
	/// scene 0, and the object persists across that load, so the flag stays false afterwards.
	/// </summary>
	void Awake () {
		isJustOpen = true;
		isMoveLeft = false;
		isMoveRight = false;
		isCameraShake = false;
	}

	public void OnEnable() {
		if(ObscuredPrefs.HasKey("UserInfo"))
		{
			jsonUser                = new JSONObject(ObscuredPrefs.GetString("UserInfo"), false);
			// SaveInfo removes and re-adds SlotInfo and RewardManager under jsonUser from these
			// cached objects before serialising it.
			jsonSlotInfo            = jsonUser["SlotInfo"];
			jsonRewarInfo           = jsonUser["RewardManager"];
			jsonSetting             = new JSONObject(ObscuredPrefs.GetString("Setting"), false);
			jsonBase                = jsonUser["BaseInfo"];
			killCount = jsonRewarInfo ["KillCount"].f;
			loseCount = jsonRewarInfo ["LoseCount"].f;
			WinCount  = jsonRewarInfo ["WinCount"].f;
			UpgradeCount = jsonRewarInfo   ["UpgradeCount"].f;
			// Nine slots, filled from "Slot_1" to "Slot_9": Slot_1 to Slot_6 hold indexes into
			// arrCharacters, Slot_7 to Slot_9 skill numbers.
			arrSlots = new float[9];
			GetSlotInfo();
			// instance is set only after arrSlots is filled, and only when saved user data exists;
			// DontDestroyOnLoad keeps this object across Application.LoadLevel.
			instance = this;
			DontDestroyOnLoad(instance.gameObject);
			gameMoney = jsonUser["Money"].f;
			fStars         = jsonUser["Star"].f;
			isWin = false;
			isLose = false;
			soldierDead = useSkill = false;
			fMaxLimit = jsonBase ["Limit"].f;
			fMaxPK = jsonBase ["PK"].f;
			// Gold and PK restart at 100 on every enable regardless of saved data; only their caps
			// fMaxLimit and fMaxPK come from BaseInfo.
			fGold = 100;
			fPK = 100;
			isTouch = false;
			isReplay = false;
			isOnMusic       = jsonSetting["Music"].b;
			isOnSound       = jsonSetting["Sound"].b;
			isOnVibration   = jsonSetting["Vibration"].b;
		}
	}

	/// <summary>
	/// Copies each "Slot_n" object's "SoldierNumber" into arrSlots[n-1]; jsonSlotInfo must be set
	/// and arrSlots sized to 9 first, as OnEnable does.
	/// </summary>
	void GetSlotInfo() {
		JSONObject JSlotInfo;
		JSlotInfo = jsonSlotInfo ["Slot_1"];
		arrSlots[0] = JSlotInfo["SoldierNumber"].f;
		JSlotInfo = jsonSlotInfo ["Slot_2"];
		arrSlots[1] = JSlotInfo["SoldierNumber"].f;
		JSlotInfo = jsonSlotInfo ["Slot_3"];
		arrSlots[2] = JSlotInfo["SoldierNumber"].f;
		JSlotInfo = jsonSlotInfo ["Slot_4"];
		arrSlots[3] = JSlotInfo["SoldierNumber"].f;
		JSlotInfo = jsonSlotInfo ["Slot_5"];
		arrSlots[4] = JSlotInfo["SoldierNumber"].f;
		JSlotInfo = jsonSlotInfo ["Slot_6"];
		arrSlots[5] = JSlotInfo["SoldierNumber"].f;
		JSlotInfo = jsonSlotInfo ["Slot_7"];
		arrSlots[6] = JSlotInfo["SoldierNumber"].f;
		JSlotInfo = jsonSlotInfo ["Slot_8"];
		arrSlots[7] = JSlotInfo["SoldierNumber"].f;
		JSlotInfo = jsonSlotInfo ["Slot_9"];
		arrSlots[8] = JSlotInfo["SoldierNumber"].f;
	}

	/// <summary>
	/// Spends the amount only when enough is left; otherwise nothing changes.
	/// </summary>
	public void LostGold(float gold) {
		// With fGold 100, LostGold(100) leaves 0 and LostGold(120) leaves 100; callers get no
		// signal that a spend was refused.
		if (fGold - gold >= 0f)
			fGold -= gold;
	}

	/// <summary>
	/// Same rule for PK: with fPK 30, a cost of 30 leaves 0 and a cost of 40 changes nothing.
	/// </summary>
	public void LostPK(float pk) {
		if (fPK - pk >= 0f)
			fPK -= pk;
	}

	/// <summary>
	/// Each key is removed before being added, so it ends with one entry holding the current value.
	/// Star, BaseInfo and other user fields are saved as they sit in jsonUser, and fStars is not
	/// written. Needs OnEnable to have loaded the JSON objects.
	/// </summary>
	public void SaveInfo () {
		jsonRewarInfo.RemoveField("KillCount");
		jsonRewarInfo.AddField("KillCount", killCount);
		jsonRewarInfo.RemoveField("LoseCount");
		jsonRewarInfo.AddField("LoseCount", loseCount);
		jsonRewarInfo.RemoveField("WinCount");
		jsonRewarInfo.AddField("WinCount", WinCount);
		jsonRewarInfo.RemoveField("UpgradeCount");
		jsonRewarInfo.AddField("UpgradeCount", UpgradeCount);
		jsonSetting.RemoveField("Music");
		jsonSetting.AddField("Music", isOnMusic);
		jsonSetting.RemoveField("Sound");
		jsonSetting.AddField("Sound", isOnSound);
		jsonSetting.RemoveField("Vibration");
		jsonSetting.AddField("Vibration", isOnVibration);
		jsonUser.RemoveField ("SlotInfo");
		jsonUser.AddField ("SlotInfo", jsonSlotInfo);
		jsonUser.RemoveField ("RewardManager");
		jsonUser.AddField ("RewardManager", jsonRewarInfo);
		jsonUser.RemoveField("Money");
		jsonUser.AddField ("Money",gameMoney);
		ObscuredPrefs.SetString("UserInfo", jsonUser.ToString());
		ObscuredPrefs.SetString("Setting", jsonSetting.ToString());
	}


	/// <summary>
	/// Reuses the first inactive effect in the pool, moved to pos and enabled. Only when the pool
	/// is empty or every entry is active is a new copy of minerral made at pos and kept. The pool
	/// never shrinks.
	/// </summary>
	public void EffectMinerals(Vector3 pos, GameObject minerral) {
		if (lstMineralEffect.Count > 0) {
			for (int i = 0; i < lstMineralEffect.Count; i ++) {
				if (!lstMineralEffect[i].activeInHierarchy) {
					lstMineralEffect[i].transform.position = pos;
					lstMineralEffect[i].SetActive (true);
					return;
				}
			}
			GameObject eff1 = (GameObject)Instantiate (minerral, pos, Quaternion.identity);
			lstMineralEffect.Add (eff1);
		} else {
			GameObject eff2 = (GameObject)Instantiate (minerral, pos, Quaternion.identity);
			lstMineralEffect.Add (eff2);
		}
	}

	/// <summary>
	/// Reloads UserInfo from ObscuredPrefs and replaces jsonUser and jsonRewarInfo, so counters
	/// changed in fields but not yet saved by SaveInfo are not seen. Groups are checked in order
	/// (kill, lose, win, upgrade, money, win conditions, login, purchase), and the first reached
	/// threshold whose claim flag is false returns true.
	/// </summary>
	public bool CheckReward() {
		jsonUser                = new JSONObject(ObscuredPrefs.GetString("UserInfo"), false);
		jsonRewarInfo           = jsonUser["RewardManager"];
		//KillCount
		if (jsonRewarInfo ["KillCount"].f >= 100 && jsonRewarInfo ["isGet100Enemy"].b == false) {
			return true;
		} else if (jsonRewarInfo ["KillCount"].f >= 200 && jsonRewarInfo ["isGet200Enemy"].b == false) {
			return true;
		} else if (jsonRewarInfo ["KillCount"].f >= 500 && jsonRewarInfo ["isGet500Enemy"].b == false) {
			return true;
		} else if (jsonRewarInfo ["KillCount"].f >= 1000 && jsonRewarInfo ["isGet1000Enemy"].b == false) {
			return true;
		}
		//LoseCount
		if (jsonRewarInfo ["LoseCount"].f >= 1 && jsonRewarInfo ["isGet1Lose"].b == false) {
			return true;
		} else if (jsonRewarInfo ["LoseCount"].f >= 10 && jsonRewarInfo ["isGet10Lose"].b == false) {
			return true;
		} else if (jsonRewarInfo ["LoseCount"].f >= 100 && jsonRewarInfo ["isGet100Lose"].b == false) {
			return true;
		} else if (jsonRewarInfo ["LoseCount"].f >= 500 && jsonRewarInfo ["isGet500Lose"].b == false) {
			return true;
		}
		//WinCount
		if (jsonRewarInfo ["WinCount"].f >= 1 && jsonRewarInfo ["isGet1Win"].b == false) {
			return true;
		} else if (jsonRewarInfo ["WinCount"].f >= 10 && jsonRewarInfo ["isGet10Win"].b == false) {
			return true;
		} else if (jsonRewarInfo ["WinCount"].f >= 100 && jsonRewarInfo ["isGet100Win"].b == false) {
			return true;
		} else if (jsonRewarInfo ["WinCount"].f >= 500 && jsonRewarInfo ["isGet500Win"].b == false) {
			return true;
		}
		//UpgradeCount
		if (jsonRewarInfo ["UpgradeCount"].f >= 1 && jsonRewarInfo ["isGet1Upgrade"].b == false) {
			return true;
		} else if (jsonRewarInfo ["UpgradeCount"].f >= 20 && jsonRewarInfo ["isGet20Upgrade"].b == false) {
			return true;
		} else if (jsonRewarInfo ["UpgradeCount"].f >= 100 && jsonRewarInfo ["isGet100Upgrade"].b == false) {
			return true;
		} else if (jsonRewarInfo ["UpgradeCount"].f >= 500 && jsonRewarInfo ["isGet500Upgrade"].b == false) {
			return true;
		}
		//MoneyGot
		if (jsonRewarInfo ["MoneyGot"].f >= 10000 && jsonRewarInfo ["isGet1000Money"].b == false) {
			return true;
		} else if (jsonRewarInfo ["MoneyGot"].f >= 50000 && jsonRewarInfo ["isGet5000Money"].b == false) {
			return true;
		} else if (jsonRewarInfo ["MoneyGot"].f >= 100000 && jsonRewarInfo ["isGet20000Money"].b == false) {
			return true;
		} else if (jsonRewarInfo ["MoneyGot"].f >= 500000 && jsonRewarInfo ["isGet100000Money"].b == false) {
			return true;
		}
		//ConditionGot
		if (jsonRewarInfo ["WinIn2,5Minutes"].b == true && jsonRewarInfo ["isGetWinIn2,5Minutes"].b == false) {
			return true;
		}else if (jsonRewarInfo ["WinIn2Minutes"].b == true && jsonRewarInfo ["isGetWinIn2Minutes"].b == false) {
			return true;
		}else if (jsonRewarInfo ["WinIn1,5Minutes"].b == true && jsonRewarInfo ["isGetWinIn1,5Minutes"].b == false) {
			return true;
		}else if (jsonRewarInfo ["WinIn1Minutes"].b == true && jsonRewarInfo ["isGetWinIn1Minutes"].b == false) {
			return true;
		}else if (jsonRewarInfo ["WinWithoutUseSkill"].b == true && jsonRewarInfo ["isGetWinWithoutUseSkill"].b == false) {
			return true;
		}else if (jsonRewarInfo ["WinWithoutSoldierDead"].b == true && jsonRewarInfo ["isGetWinWithoutSoldierDead"].b == false) {
			return true;
		}else if (jsonRewarInfo ["WinWithBloodLess100"].b == true && jsonRewarInfo ["isGetWinWithBloodLess100"].b == false) {
			return true;
		}else if (jsonRewarInfo ["WinWithoutLostBlood"].b == true && jsonRewarInfo ["isGetWinWithoutLostBlood"].b == false) {
			return true;
		}
		//LoginCheck
		if (jsonRewarInfo ["Login1Day"].b == true && jsonRewarInfo ["isGetLogin1Day"].b == false) {
			return true;
		}else if (jsonRewarInfo ["Login2Day"].b == true && jsonRewarInfo ["isGetLogin2Day"].b == false) {
			return true;
		}else if (jsonRewarInfo ["Login10Day"].b == true && jsonRewarInfo ["isGetLogin10Day"].b == false) {
			return true;
		}else if (jsonRewarInfo ["Login20Day"].b == true && jsonRewarInfo ["isGetLogin20Day"].b == false) {
			return true;
		}
		//BuyStars
		if (jsonRewarInfo ["1Purchase"].b == true && jsonRewarInfo ["isGet1Purchase"].b == false) {
			return true;
		}else if (jsonRewarInfo ["2$Purchase"].b == true && jsonRewarInfo ["isGet2$Purchase"].b == false) {
			return true;
		}else if (jsonRewarInfo ["5$Purchase"].b == true && jsonRewarInfo ["isGet5$Purchase"].b == false) {
			return true;
		}else if (jsonRewarInfo ["10$Purchase"].b == true && jsonRewarInfo ["isGet10$Purchase"].b == false) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Coroutine that counts a Text on text from begin to target, writing each value. A step that
	/// overshoots is clamped to target, so the last text is always target; with begin equal to
	/// target nothing is written. Each step waits 0.0005 s, so it advances about one step per
	/// frame.
	/// </summary>
	public IEnumerator EffectCountToTarget(GameObject text, int begin, int target) {
		int step = 0;
		// Step by gap size: up to 1000 gives 50, under 5000 gives 100, under 10000 gives 200,
		// under 50000 gives 1000, and larger gaps give 5000. For begin 0 and target 120 the step
		// is 50, and the texts are 50, 100, 120.
		if (Mathf.Abs (begin - target) <= 1000) {
			step = 50;
		} else if (Mathf.Abs (begin - target) > 1000 && Mathf.Abs (begin - target) < 5000) {
			step = 100;
		} else if (Mathf.Abs (begin - target) >= 5000 && Mathf.Abs (begin - target) < 10000) {
			step = 200;
		} else if (Mathf.Abs (begin - target) >= 10000 && Mathf.Abs (begin - target) < 50000) {
			step = 1000;
		} else {
			step = 5000;
		}

		if (target >= begin) {
			for (int i = begin; i != target; ) {
				i += step;
				yield return new WaitForSeconds (0.0005f);
				if (i > target) {
					i = target;
				}
				text.GetComponent<Text> ().text = i.ToString ();
			}
		} else {
			// Counting down mirrors this: begin 300 and target 220 give step 50, and the texts are
			// 250, 220.
			for (int i = begin; i != target; ) {
				i -= step;
				yield return new WaitForSeconds (0.0005f);
				if (i < target) {
					i = target;
				}
				text.GetComponent<Text> ().text = i.ToString ();
			}
		}
	}
}
