/*
 * Holds one base's hit points and turns each hit into visuals and match results; the object's tag
 * decides whether it is the ally base or an enemy one. OnEnable loads starting HP from stored user
 * info for the ally base, or from a per-map table otherwise. TakeDame lowers HP, shows a hit
 * marker and swaps the damaged look through ChangeStatus and DelayEffectBlow. It may call in extra
 * enemies, and at zero HP it sets GamePlayManager's lose or win state, stores reward flags, saves
 * and starts the delayed defeat or victory sequence. The rate-dialog methods share the isRate and
 * RateCount prefs with the defeat branch.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class BaseStatus : MonoBehaviour
{
	public GameObject enemyBase;
	public GameObject timer;
	public GameObject displayHP;
	public Sprite[] spriteBase;
	public GameObject[] effectSmoke;
	public Text nameOfBase;
	/// <summary>
	/// Parsed from the obscured UserInfo pref on enable, and only for the ally base.
	/// </summary>
	private JSONObject jsonUser;
	private JSONObject jsonBaseInfo;
	private string rateText = "If you enjoy play King of Heroes, "
		+"please take a moment to rate it. Thanks for your support!";
	private string rateUrl = "market://details?id=com.pelvetro.HeroesWars.Defense";
	/// <summary>
	/// firstBaseHP is the starting HP and fBaseHP the current HP. Their ratio drives the HP bar and
	/// the look thresholds, and the win branch reads both on the base held in enemyBase.
	/// </summary>
	public float firstBaseHP,fBaseHP;
	// The look last asked of ChangeStatus (2: under 60%, 3: under 30%), set at once.
	private int curStatus;
	/// <summary>
	/// Their Button components are disabled on a win, so they stop taking presses.
	/// </summary>
	public GameObject[] buttonsSlot;
	public GameObject effectVictory;
	public GameObject BarLose;
	private AudioSource audioLose;
	/// <summary>
	/// Each gets imgEnemySomethings[0] at the 60% look and [1] at the 30% look.
	/// </summary>
	public GameObject[] enemySomethings;
	/// <summary>
	/// Hit markers, picked by the height of each hit in TakeDame.
	/// </summary>
	public GameObject[] vetChem;
	public Sprite[] imgEnemySomethings;
	public GameObject instanceEnemys;
	public GameObject back;

	/// <summary>
	/// Runs on every enable, so HP goes back to full each time the object is switched on.
	/// </summary>
	void OnEnable () 
	{
		if(gameObject.tag == "allyBase")
		{
			// Ally HP and the shown name come from the saved user JSON; the enemy path uses the
			// map table instead.
			jsonUser = new JSONObject(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("UserInfo"), false);
			jsonBaseInfo = jsonUser.GetField("BaseInfo");
			firstBaseHP = fBaseHP = jsonBaseInfo.GetField("HP").f;
			nameOfBase.text = jsonUser.GetField("UserName").str;
		} 
		else
		{
			EnemyBaseHPByMap (GamePlayManager.instance.mapNumber);
		}
		audioLose = GetComponent<AudioSource> ();
	}
		
	/// <summary>
	/// posY picks the marker: 0.2 or more uses vetChem[0], -0.6 up to 0.2 uses vetChem[1], and
	/// below -0.6 uses vetChem[2]. A hit at 0 shows vetChem[1]. HP is not clamped, so it can go
	/// below zero.
	/// </summary>
	public void TakeDame(float dame, float posY)
	{
		if (posY >= 0.2f) 
		{
			vetChem [0].SetActive (true);
		} 
		else if (posY >= -0.6f && posY < 0.2f) 
		{
			vetChem [1].SetActive (true);
		} 
		else 
		{
			vetChem [2].SetActive (true);
		}
			

		// Only the ally base vibrates, and only when the player's vibration setting is on.
		if (gameObject.tag == "allyBase" && GamePlayManager.instance.isOnVibration) 
		{
			Handheld.Vibrate ();
		}
		fBaseHP = fBaseHP - dame;
		// The base changes looks once HP drops below 60% and again below 30%. For example, at 3000
		// HP those points are 1800 and 900. The status check keeps the effect from replaying on
		// every hit, also while the delayed sprite swap is still to come.
		if (fBaseHP / firstBaseHP < 0.3f) 
		{
			if (curStatus != 3) 
			{
				ChangeStatus (3);
			} 
			// Below 30%, every further hit on an enemy-tagged base from map 4 on calls DefBase
			// while InstanceEnemy.isCallBoomer is false.
			if (gameObject.tag.Contains ("enemy") 
				&& GamePlayManager.instance.mapNumber >= 4 
				&& !instanceEnemys.GetComponent<InstanceEnemy> ().isCallBoomer) 
			{
				DefBase (GamePlayManager.instance.mapNumber);
			}
		} 
		else if (fBaseHP / firstBaseHP < 0.6f) 
		{
			if (curStatus != 2)
			{
				ChangeStatus (2);
			}
		}

		// The defeat or victory steps run once: isLose (ally) or isWin (enemy), set by the hit
		// that took HP to zero, turns away the hits after it.
		if (fBaseHP <= 0 && !(gameObject.tag == "allyBase" ? GamePlayManager.instance.isLose : GamePlayManager.instance.isWin)) 
		{
			// The lose sound plays 1 s later for the ally base and 2 s later for an enemy one.
			StartCoroutine (DelayPlaySound ());
			if (gameObject.tag == "allyBase") 
			{
				GamePlayManager.instance.isLose = true;
				GamePlayManager.instance.loseCount++;
				GamePlayManager.instance.SaveInfo ();
				StartCoroutine (DelayDefeat());
				// OnOffBackgroundMusic is called only while BackgroundMusic.music is true.
				if (back.GetComponent<BackgroundMusic> ().music) 
				{
					back.GetComponent<BackgroundMusic> ().OnOffBackgroundMusic ();
				}

				// The counter moves only if RateCount already exists, the map is 4 or higher and
				// isRate is 1; RateCount 2 becomes 3. OnRatePopUpClose sets isRate to 0 on RATED
				// or DECLINED, which stops this counting, and resets RateCount to 1 on REMIND.
				if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("RateCount"))
				{
					if (GamePlayManager.instance.mapNumber >= 4
					   && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("isRate") == 1) 
					{
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt (
							"RateCount", 
							CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("RateCount") + 1);
					}
				} 
			} 
			else 
			{  
				// Any tag other than allyBase takes this win branch.
				GamePlayManager.instance.isWin = true;
				GamePlayManager.instance.WinCount++;
				if (back.GetComponent<BackgroundMusic> ().music) 
				{
					back.GetComponent<BackgroundMusic> ().OnOffBackgroundMusic ();
				}
				foreach (var button in buttonsSlot) 
				{
					button.GetComponent<Button> ().enabled = false; 
			
				}

				// Each time band sets its own flag and every flag of the lower bands. fStartTime
				// 95 falls in the 90 band and sets WinIn1,5Minutes, WinIn2Minutes and
				// WinIn2,5Minutes, but not WinIn1Minutes; below 30 no time flag is set. A flag
				// already true is left alone, and a false one is removed and added back as true.
				if (timer.GetComponent<Timer> ().fStartTime >= 120f) 
				{
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinIn1Minutes").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinIn1Minutes");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinIn1Minutes", true);
					}
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinIn1,5Minutes").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinIn1,5Minutes");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinIn1,5Minutes", true);
					}
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinIn2Minutes").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinIn2Minutes");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinIn2Minutes", true);
					}
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinIn2,5Minutes").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinIn2,5Minutes");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinIn2,5Minutes", true);
					}
				}
				else if(timer.GetComponent<Timer> ().fStartTime >= 90f)
				{
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinIn1,5Minutes").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinIn1,5Minutes");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinIn1,5Minutes", true);
					}
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinIn2Minutes").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinIn2Minutes");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinIn2Minutes", true);
					}
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinIn2,5Minutes").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinIn2,5Minutes");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinIn2,5Minutes", true);
					}
				}
				else if (timer.GetComponent<Timer> ().fStartTime >= 60f) 
				{
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinIn2Minutes").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinIn2Minutes");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinIn2Minutes", true);
					}
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinIn2,5Minutes").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinIn2,5Minutes");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinIn2,5Minutes", true);
					}
				}
				else if (timer.GetComponent<Timer> ().fStartTime >= 30f) 
				{
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinIn2,5Minutes").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinIn2,5Minutes");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinIn2,5Minutes", true);
					}
				}

				// Reads the BaseStatus on enemyBase. No HP lost there sets WinWithoutLostBlood;
				// otherwise 500 or less left sets WinWithBloodLess100, so a win sets at most one
				// of the two. With 3000 starting HP, 3000 left gives the first flag and 420 left
				// gives the second.
				if (enemyBase.GetComponent<BaseStatus>().firstBaseHP - enemyBase.GetComponent<BaseStatus>().fBaseHP == 0) 
				{
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinWithoutLostBlood").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinWithoutLostBlood");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinWithoutLostBlood", true);
					}
				}
				else if (enemyBase.GetComponent<BaseStatus>().fBaseHP <= 500f) 
				{
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinWithBloodLess100").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinWithBloodLess100");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinWithBloodLess100", true);
					}
				}
				// These read GamePlayManager's soldierDead and useSkill as they stand at the
				// moment of the win.
				if (!GamePlayManager.instance.soldierDead) 
				{
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinWithoutSoldierDead").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinWithoutSoldierDead");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinWithoutSoldierDead", true);
					}
				}
				if (!GamePlayManager.instance.useSkill) 
				{
					if (!GamePlayManager.instance.jsonRewarInfo.GetField ("WinWithoutUseSkill").b) 
					{
						GamePlayManager.instance.jsonRewarInfo.RemoveField ("WinWithoutUseSkill");
						GamePlayManager.instance.jsonRewarInfo.AddField ("WinWithoutUseSkill", true);
					}
				}

				// Saving comes after every flag change, so the stored reward info includes them;
				// the victory coroutine is started by its name.
				GamePlayManager.instance.SaveInfo ();
				StartCoroutine ("DelayVictory");
			}
		}

		// Runs on every hit, also after defeat or victory; at 1500 of 3000 HP the bar is half
		// filled.
		displayHP.GetComponent<Image>().fillAmount = fBaseHP/firstBaseHP;
	}

	/// <summary>
	/// Plays the blow with no look change (status 0) and shows BarLose 3.5 s later; nothing follows
	/// the closing 3 s wait.
	/// </summary>
	IEnumerator DelayDefeat()
	{
		StartCoroutine (DelayEffectBlow (0));
		yield return new WaitForSeconds (3.5f);
		BarLose.SetActive (true);
		yield return new WaitForSeconds (3f);
	}

	/// <summary>
	/// isOnMusic is checked after the wait, so a setting changed in the meantime still applies.
	/// </summary>
	IEnumerator DelayPlaySound()
	{
		if (gameObject.tag == "allyBase")
			yield return new WaitForSeconds (1f);
		else 
			yield return new WaitForSeconds (2f);
		if (GamePlayManager.instance.isOnMusic) 
		{
			audioLose.Play ();
		}
	}

	/// <summary>
	/// If VictoryEffect.isAppear is already true, both the blow and the victory effect are skipped.
	/// </summary>
	IEnumerator DelayVictory()
	{
		if (!effectVictory.GetComponent<VictoryEffect> ().isAppear) 
		{
			StartCoroutine (DelayEffectBlow (0)); 
			yield return new WaitForSeconds (3.5f);
			effectVictory.SetActive (true);
		}
		yield return new WaitForSeconds (3f);
	}

	/// <summary>
	/// Only statuses 2 and 3 swap sprites in DelayEffectBlow.
	/// </summary>
	void ChangeStatus(int stt)
	{
		curStatus = stt;
		StartCoroutine (DelayEffectBlow (stt));
	}

	/// <summary>
	/// Activates six smoke objects on a timeline: 0 at once, 1 at 0.2 s, 2 at 0.5 s together with
	/// the sprite swap, then 3, 4 and 5 at 0.7, 0.9 and 1.1 s. Status 2 uses index 0 of spriteBase
	/// and imgEnemySomethings, status 3 uses index 1, and any other value swaps nothing.
	/// effectSmoke needs at least six entries.
	/// </summary>
	IEnumerator DelayEffectBlow(int stt)
	{
		effectSmoke [0].SetActive (true);
		yield return new WaitForSeconds (0.2f);
		effectSmoke [1].SetActive (true);
		yield return new WaitForSeconds (0.3f);
		effectSmoke [2].SetActive (true);

		if (stt == 2) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = spriteBase [0];
			for (int i = 0; i < enemySomethings.Length; i++) 
			{
				enemySomethings [i].GetComponent<SpriteRenderer> ().sprite = imgEnemySomethings [0];
			}
		}
		else if (stt == 3)
		{
			gameObject.GetComponent<SpriteRenderer> ().sprite = spriteBase[1];
			for (int i = 0; i < enemySomethings.Length; i++) 
			{
				enemySomethings[i].GetComponent<SpriteRenderer>().sprite = imgEnemySomethings[1];
			}
		}
		yield return new WaitForSeconds (0.2f);
		effectSmoke [3].SetActive (true);
		yield return new WaitForSeconds (0.2f);
		effectSmoke [4].SetActive (true);
		yield return new WaitForSeconds (0.2f);
		effectSmoke [5].SetActive (true);
	
	}

	/// <summary>
	/// HP rises by 1000 every five maps: 3000 for maps 1-5, 4000 for 6-10, and so on up to 8000 for
	/// 26-30. A map number outside 1-30 leaves HP and the name untouched.
	/// </summary>
	void EnemyBaseHPByMap(int mapNumber)
	{
		switch (mapNumber) 
		{
		case 1:
			firstBaseHP = fBaseHP = 3000f;
			nameOfBase.text = "Acacia plateau";
			break;
		case 2:
			firstBaseHP = fBaseHP = 3000f;
			nameOfBase.text = "Acacia plateau";
			break;
		case 3:
			firstBaseHP = fBaseHP = 3000f; 
			nameOfBase.text = "Acacia plateau";
			break;
		case 4:
			firstBaseHP = fBaseHP = 3000f;
			nameOfBase.text = "Acacia plateau";
			break;
		case 5:
			firstBaseHP = fBaseHP = 3000f; 
			nameOfBase.text = "Idiana swamp";
			break;
		case 6:
			firstBaseHP = fBaseHP = 4000f;
			nameOfBase.text = "Idiana swamp";
			break;
		case 7:
			firstBaseHP = fBaseHP = 4000f;
			nameOfBase.text = "Idiana swamp";
			break;
		case 8:
			firstBaseHP = fBaseHP = 4000f; 
			nameOfBase.text = "Idiana swamp";
			break;
		case 9:
			firstBaseHP = fBaseHP = 4000f;
			nameOfBase.text = "The Floren";
			break;
		case 10:
			firstBaseHP = fBaseHP = 4000f;
			nameOfBase.text = "The Floren";
			break;
		case 11:
			firstBaseHP = fBaseHP = 5000f;
			nameOfBase.text = "The Floren";
			break;
		case 12:
			firstBaseHP = fBaseHP = 5000f;
			nameOfBase.text = "Tahm tribe";
			break;
		case 13:
			firstBaseHP = fBaseHP = 5000f;
			nameOfBase.text = "Tahm tribe";
			break;
		case 14:
			firstBaseHP = fBaseHP = 5000f;
			nameOfBase.text = "The Tha’un";
			break;
		case 15:
			firstBaseHP = fBaseHP = 5000f; 
			nameOfBase.text = "The Tha’un";
			break;
		case 16:
			firstBaseHP = fBaseHP = 6000f;
			nameOfBase.text = "Mundus Forest";
			break;
		case 17:
			firstBaseHP = fBaseHP = 6000f;
			nameOfBase.text = "Mundus Forest";
			break;
		case 18:
			firstBaseHP = fBaseHP = 6000f;
			nameOfBase.text = "Mundus Forest";
			break;
		case 19:
			firstBaseHP = fBaseHP = 6000f;
			nameOfBase.text = "Mundus Forest";
			break;
		case 20:
			firstBaseHP = fBaseHP = 6000f;
			nameOfBase.text = "Mundus Forest";
			break;
		case 21:
			firstBaseHP = fBaseHP = 7000f;
			nameOfBase.text = "Mundus Forest";
			break;
		case 22:
			firstBaseHP = fBaseHP = 7000f;
			nameOfBase.text = "The Tha’un";
			break;
		case 23:
			firstBaseHP = fBaseHP = 7000f; 
			nameOfBase.text = "The Devil land";
			break;
		case 24:
			firstBaseHP = fBaseHP = 7000f;
			nameOfBase.text = "The Devil land";
			break;
		case 25:
			firstBaseHP = fBaseHP = 7000f; 
			nameOfBase.text = "Horn peek";
			break;
		case 26:
			firstBaseHP = fBaseHP = 8000f;
			nameOfBase.text = "Horn peek";
			break;
		case 27:
			firstBaseHP = fBaseHP = 8000f;
			nameOfBase.text = "The Devil land";
			break;
		case 28:
			firstBaseHP = fBaseHP = 8000f; 
			nameOfBase.text = "The Devil land";
			break;
		case 29:
			firstBaseHP = fBaseHP = 8000f; 
			nameOfBase.text = "Horn peek";
			break;
		case 30:
			firstBaseHP = fBaseHP = 8000f;
			nameOfBase.text = "Ghost island";
			break;
		}
	}
		
	/// <summary>
	/// The value passed to InstanceBoomer is 2 for maps 2-6, 3 for 7-17, 4 for 18-27 and 5 for
	/// 28-30; map 1 and any other number call nothing.
	/// </summary>
	void DefBase(int mapNumber)
	{
		switch (mapNumber) 
		{
		case 2:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (2);
			break;
		case 3:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (2);
			break;
		case 4:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (2);
			break;
		case 5:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (2);
			break;
		case 6:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (2);
			break;
		case 7:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (3);
			break;
		case 8:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (3);
			break;
		case 9:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (3);
			break;
		case 10:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (3);
			break;
		case 11:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (3);
			break;
		case 12:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (3);
			break;
		case 13:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (3);
			break;
		case 14:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (3);
			break;
		case 15:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (3);
			break;
		case 16:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (3);
			break;
		case 17:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (3);
			break;
		case 18:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (4);
			break;
		case 19:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (4);
			break;
		case 20:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (4);
			break;
		case 21:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (4);
			break;
		case 22:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (4);
			break;
		case 23:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (4);
			break;
		case 24:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (4);
			break;
		case 25:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (4);
			break;
		case 26:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (4);
			break;
		case 27:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (4);
			break;
		case 28:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (5);
			break;
		case 29:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (5);
			break;
		case 30:
			instanceEnemys.GetComponent<InstanceEnemy>().InstanceBoomer (5);
			break;
		}
	}
		
	/// <summary>
	/// Shows the native Android rate dialog and hooks OnRatePopUpClose to its ActionComplete event.
	/// </summary>
	public void RateDialogPopUp()
	{
		AndroidRateUsPopUp rateUsPopup  = AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
		rateUsPopup.ActionComplete+=OnRatePopUpClose;
	}

	void OpenRatingPage()
	{
		AndroidNativeUtility.OpenAppRatingPage(rateUrl);
	}

	/// <summary>
	/// A result other than the three listed changes no pref.
	/// </summary>
	void OnRatePopUpClose(AndroidDialogResult result) {
		switch (result)
		{
		case AndroidDialogResult.RATED:
			OpenRatingPage();
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("isRate",0);
			break;
		case AndroidDialogResult.REMIND:
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RateCount",1);
			break;
		case AndroidDialogResult.DECLINED:
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("isRate",0);
			break;
		}
	}
}
