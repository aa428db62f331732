/*
 * Runs the pre-battle screen where the player puts soldiers and skills into slots. OnEnable
 * reloads the saved user JSON and GamePlayManager's slot data, then redraws six character slots
 * and three skill slots. It dims roster entries that are already placed, hides soldiers the player
 * doesn't own, and packs the visible frames to the front. A slot holds an item when its Image is
 * enabled, and roster buttons are matched to slots by sprite. Picks fill the first empty slot,
 * store an index in GamePlayManager.instance.arrSlots and call SaveInfo; StartFight needs every
 * slot Image enabled before it loads scene 1.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;
using UnityEngine.UI;

public class CharacterChoseController : MonoBehaviour {

	/// <summary>
	/// World positions of Frames, refilled in each OnEnable by Frames index, so Frames must not
	/// have more than 21 entries.
	/// </summary>
	private Vector3[] framesTransform = new Vector3[21];
	/// <summary>
	/// Roster order: entry a is the CharacterInfo key read for characters[a] and txtMinerals[a], so
	/// each name must match its JSON key exactly. The soldier number saved in a slot comes from the
	/// button's name, not from this array.
	/// </summary>
	string[] arrSoldierName = new string[]{"Farmer","SwordMan","Spearman","Shielder","Gunner","Knight","Thunder","Mage","Medic","Assasin",
		"Mighty Knight","Skeleton","Armor Skeleton","Boomer","Tanker","The Claw","The Rock","Red Murder","Devil canon","Death Ray","Spliter"};
	public GameObject[] FramesSlots;
	public GameObject[] Frames;
	public GameObject[] FramesSkill;
	public GameObject[] FramesSkillSlots;
	/// <summary>
	/// Six character slot Images: index a maps to arrSlots[a] and to "Slot_" + (a+1) in
	/// jsonSlotInfo.
	/// </summary>
	public GameObject[] arrCharacterSlots;
	/// <summary>
	/// Three skill slot Images: index a maps to arrSlots[a+6] and to "Slot_" + (a+7).
	/// </summary>
	public GameObject[] arrSkillSlots;
	public GameObject barOption;
	public GameObject objMapchose;
	public GameObject[] objFightBars;
	public GameObject[] characters;
	public GameObject[] skills;
	public GameObject BGUnlockCharacter;
	public GameObject BarBuyGold;
	public GameObject BGSoldier;
	public GameObject BGNotChose;
	public GameObject txtTotalMoney;
	public GameObject txtStar;
	public GameObject txtMoneyToUnlock;
	public GameObject txtMoneyBuyIn;
	public UnityEngine.UI.Text[] txtMinerals;
	public UnityEngine.UI.Text[] txtManas;
	public GameObject[] iconLevels;
	public GameObject[] strSkillsInfo;
	public GameObject[] strSkillsDame;
	public GameObject[] strSkillsTime;
	public GameObject btnFight;
	public GameObject indexBar;
	public GameObject objBank;
	/// <summary>
	/// Put into a slot together with disabling its Image when the slot is emptied.
	/// </summary>
	public Sprite black;
	public GameObject BGBlack;
	public GameObject effectLoadingScene;

	private JSONObject jsonUser;
	private JSONObject jsonCharaterInfo;
	private JSONObject jsonCharacter;
	private JSONObject jsonSkillInfo;
	/// <summary>
	/// Set by UnlockCharacterSlots and read by ClickUnlock once the player confirms, so the confirm
	/// popup must come from UnlockCharacterSlots first.
	/// </summary>
	private string strSlotNameToUnlock;

	/// <summary>
	/// Used as the loop bound over Frames and arrayArmyPos, so it must not exceed Frames.Length;
	/// lengthOfSkillArray plays the same role for FramesSkill and the five Skill_n entries.
	/// </summary>
	private int lengthOfArray = 21;
	/// <summary>
	/// Home local positions of Frames; the sort moves frames around and then restores them from
	/// here on the next pass.
	/// </summary>
	private Vector3[] arrayArmyPos;
	/// <summary>
	/// Marks frames already moved during the current SortArmySlot pass, so a frame is moved at most
	/// once per pass.
	/// </summary>
	private bool[] arrayIsChangePos;
	private int lengthOfSkillArray = 5;
	private Vector3[] arraySkillPos;
	private bool[] arrayIsSkillChangePos;

	//-----------------------------Tutorial
	public GameObject tut;
	//-----------------------------End tutorial

	void Awake()
	{
		// Home positions are captured once, before any sort has moved a frame, so every later sort
		// starts from the layout built in the scene.
		arrayArmyPos = new Vector3[lengthOfArray];
		arrayIsChangePos = new bool[lengthOfArray];
		arraySkillPos = new Vector3[lengthOfSkillArray];
		arrayIsSkillChangePos = new bool[lengthOfSkillArray];
		for(int a = 0 ; a < lengthOfSkillArray ; a++)
		{
			arraySkillPos[a] = FramesSkill[a].transform.localPosition;
		}
		for(int a = 0 ; a < lengthOfArray ; a++)
		{
			arrayArmyPos[a] = Frames[a].transform.localPosition;
		}
	}
	void OnEnable()
	{
		// The saved user JSON is parsed again on each show, so ownership, prices and skill levels
		// changed elsewhere appear here. Slot contents come from
		// GamePlayManager.instance.jsonSlotInfo instead.
		jsonUser = new JSONObject(ObscuredPrefs.GetString("UserInfo"), false);
		jsonCharaterInfo = jsonUser["CharacterInfo"];
		jsonSkillInfo = jsonUser["SkillInfo"];
		txtTotalMoney.GetComponent<UnityEngine.UI.Text>().text = GamePlayManager.instance.gameMoney + "";
		txtStar.GetComponent<UnityEngine.UI.Text>().text = GamePlayManager.instance.fStars + "";

		btnFight.GetComponent<Animator>().SetBool("isBattle", false);

		for(int a = 0  ; a < Frames.Length ; a++)
		{
			framesTransform[a] = Frames[a].GetComponent<RectTransform>().position;
		}
		// A negative arrSlots[a+6] shows the skill lock sprite; any other value is cast and used
		// directly as an index into arrSkillSprites. CheckSkillSlotStatus later sets these sprites
		// again from the skill level.
		for(int a = 0 ; a < 3 ; a++)
		{
			if(GamePlayManager.instance.arrSlots[a+6] < 0)
			{
				arrSkillSlots[a].GetComponent<UnityEngine.UI.Image>().sprite = GamePlayManager.instance.imgLockSkill;
				continue;
			}
			arrSkillSlots[a].GetComponent<UnityEngine.UI.Image>().sprite = GamePlayManager.instance.arrSkillSprites[(int)GamePlayManager.instance.arrSlots[a+6]];
		}

		// At tutorial stage 3, the first two character slots and the first skill slot are forced
		// empty by disabling their Images. The tutorial's picks then land in them, and
		// CheckSoldiersStatus shows those soldiers as free.
		if(ObscuredPrefs.GetInt("Tutorial") == 3)
		{
			for(int a = 0 ; a < 2 ; a ++)
			{
				arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().enabled = false;
			}
		}
		// Order matters: each group's slots are drawn before its roster check, which dims entries
		// by comparing them with slot sprites.
		CheckSlotsStatus();

		if(ObscuredPrefs.GetInt("Tutorial") == 3)
		{
			for(int a = 0 ; a < 2 ; a ++)
			{
				arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().enabled = false;
			}
		}
		CheckSoldiersStatus();
		CheckSkillSlotStatus();
		if(ObscuredPrefs.GetInt("Tutorial") == 3)
		{
			arrSkillSlots[0].GetComponent<UnityEngine.UI.Image>().enabled = false;
		}
		CheckSkillStatus();
		//---------------------------------------------------------------Tutorial
		if(ObscuredPrefs.GetInt("Tutorial") == 23)
		{
			TutorialController.instance.Tutorial_UnlockSlot();
		}
		//------------------------------------------------------------------------------
		SortArmySlot();
		SortSkillSlot();
	}
	/// <summary>
	/// Checks the soldiers status.
	/// </summary>
	void CheckSoldiersStatus()
	{
		int ownedCount = 0;
		// Every frame is hidden first. Only owned soldiers are shown again, by activating
		// characters[a]'s parent, so unowned soldiers stay hidden.
		for(int a = 0 ; a < Frames.Length ; a++)
		{
			Frames[a].SetActive(false);
		}
		for(int a = 0 ; a < arrSoldierName.Length ; a++)
		{
			bool isInSlot = false;
			jsonCharacter = jsonCharaterInfo[arrSoldierName[a]];
			// The Gold price text is set for every soldier, owned or not.
			txtMinerals[a].text = jsonCharacter["Gold"].f + "";
			// A soldier counts as placed only when an enabled slot Image carries its sprite; an
			// emptied slot keeps an old sprite but is disabled, so it doesn't count.
			for(int b = 0 ; b < 6 ; b++)
			{
				if(characters[a].GetComponent<UnityEngine.UI.Image>().sprite == arrCharacterSlots[b].GetComponent<UnityEngine.UI.Image>().sprite
					&& arrCharacterSlots[b].GetComponent<UnityEngine.UI.Image>().enabled == true)
				{
					isInSlot = true;
				}
			}
			// Owned and free is drawn full white; owned and placed is dimmed to 100 gray.
			// EnoughSolierAndSkill reads color.r == 1 as free, so these two colours are part of
			// its logic.
			if(jsonCharacter["Own"].b == true && !isInSlot)
			{
				characters[a].transform.parent.gameObject.SetActive(true);
				characters[a].GetComponent<UnityEngine.UI.Image>().color = new Color32(255, 255, 255, 255);
				ownedCount ++;
			}
			else if(jsonCharacter["Own"].b == true && isInSlot)
			{
				characters[a].transform.parent.gameObject.SetActive(true);
				characters[a].GetComponent<UnityEngine.UI.Image>().color = new Color32(100, 100, 100, 255);
				ownedCount ++;
			}
		}
	}
	/// <summary>
	/// Checks the slots status.
	/// </summary>
	void CheckSlotsStatus()
	{
		// Walks Slot_1 to Slot_6 in order. The first unowned slot shows the lock sprite, and the
		// frames of all later slots are hidden, so only one locked slot is offered at a time.
		// Example: Slot_1 to Slot_3 owned and Slot_4 not gives three drawn slots, a lock in the
		// fourth, and frames five and six hidden.
		for(int a = 0 ; a < 6 ; a++)
		{
			string strSlot = "Slot_" + (a+1);
			JSONObject jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo[strSlot];
			if(jsonSlotTmp["Own"].b == false)
			{
				arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().sprite = GamePlayManager.instance.imgLock;
				arrCharacterSlots[a].transform.parent.gameObject.SetActive(true);
				for(int b = a + 1 ; b < 6 ; b++)
				{
					FramesSlots[b].SetActive(false);
				}
				break;
			}
			else 
			{
				// A negative SoldierNumber means owned but empty, shown as black with a disabled
				// Image. Otherwise the value indexes arrSoldierSprites. This branch never
				// re-enables the Image.
				if(jsonSlotTmp["SoldierNumber"].f >= 0)
				{
					arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().sprite = GamePlayManager.instance.arrSoldierSprites[(int)jsonSlotTmp["SoldierNumber"].f];
				}
				else
				{
					arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().sprite = black;
					arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Tells whether buying one more slot would be of use: true only when free roster items
	/// outnumber empty visible slots. Example: 4 free soldiers and 2 empty slots gives 4 - 2 = 2,
	/// true; 2 free and 2 empty gives 0, false.
	/// </summary>
	bool EnoughSolierAndSkill(bool isCharacter)
	{
		if(isCharacter)
		{
			int emptySlotCount = 0;
			int freeSoldierCount = 0;
			for(int c = 0 ; c < 6 ; c++)
			{
				// A slot is empty when its frame is active and its first child's Image is
				// disabled. Hidden frames beyond the lock are not counted.
				if(FramesSlots[c].activeInHierarchy && FramesSlots[c].transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().enabled == false)
				{
					emptySlotCount ++;
				}
			}
			for(int c = 0 ; c < characters.Length ; c++)
			{
				// activeInHierarchy is false while the parent frame is hidden, so unowned soldiers
				// are not counted as free.
				if(characters[c].GetComponent<UnityEngine.UI.Image>().color.r == 1 && characters[c].activeInHierarchy)
				{
					freeSoldierCount++;
				}
			}
			if(freeSoldierCount - emptySlotCount <= 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		else
		{
			int emptySlotCount = 0;
			int freeSkillCount = 0;
			for(int c = 0 ; c < FramesSkillSlots.Length ; c++)
			{
				if(FramesSkillSlots[c].activeInHierarchy && FramesSkillSlots[c].transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().enabled == false)
				{
					emptySlotCount++;
				}
			}
			for(int c = 0 ; c < skills.Length ; c++)
			{
				if(skills[c].activeInHierarchy)
				{
					if(skills[c].GetComponent<UnityEngine.UI.Image>().color.r == 1)
					{
						freeSkillCount++;
					}
				}
			}
			if(freeSkillCount - emptySlotCount <= 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}

	/// <summary>
	/// Handles a tap on a locked slot and opens one of three popups: not enough free items, confirm
	/// the purchase, or buy gold. The button name tells the kind of slot. A name longer than 12
	/// characters is a character slot, and its character at index 13 is the slot number; for
	/// example, "btnCharacter_3" gives Slot_3. Any other name is a skill slot: its digit at index 9
	/// plus 6 gives Slot_7 to Slot_9.
	/// </summary>
	void UnlockCharacterSlots(GameObject obj)
	{
		string strSlotName;
		bool enoughSolierAndSkill;
		if(obj.name.Length > 12)
		{
			strSlotName = "Slot_" + obj.name.Substring(13, 1);
			enoughSolierAndSkill = EnoughSolierAndSkill(true);
			AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Unlock Character Slot " + strSlotName);
		}
		else
		{
			strSlotName = "Slot_" + (int.Parse(obj.name.Substring(9, 1),System.Globalization.NumberStyles.Integer) + 6);
			enoughSolierAndSkill = EnoughSolierAndSkill(false);
			AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Unlock Character Slot " + strSlotName);
		}

		// Kept for ClickUnlock, which runs later when the player confirms.
		strSlotNameToUnlock = strSlotName;
		JSONObject jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo[strSlotName];
		if(enoughSolierAndSkill)
		{
			// Money exactly equal to the price is enough to open the confirm popup.
			if(GamePlayManager.instance.gameMoney - jsonSlotTmp["MoneyToUnlock"].f >= 0)
			{
				BGUnlockCharacter.SetActive(true);
				BGUnlockCharacter.GetComponent<Animator>().SetInteger("BarStatus",1);
				txtMoneyToUnlock.GetComponent<UnityEngine.UI.Text>().text = jsonSlotTmp["MoneyToUnlock"].f + " to unlock?";
				BGBlack.SetActive(true);
			}
			else
			{
				BarBuyGold.SetActive(true);
				BarBuyGold.GetComponent<Animator>().SetInteger("BarStatus",1);
				txtMoneyBuyIn.GetComponent<UnityEngine.UI.Text>().text = jsonSlotTmp["MoneyToUnlock"].f + "";
				BGBlack.SetActive(true);
			}
		}
		else
		{
			BGSoldier.SetActive(true);
			BGSoldier.GetComponent<Animator>().SetInteger("BarStatus",1);
			BGBlack.SetActive(true);
		}
	}

	/// <summary>
	/// Charges the price of strSlotNameToUnlock, marks that slot as owned, saves, and redraws
	/// everything. It doesn't check money itself; it relies on UnlockCharacterSlots having shown
	/// the confirm popup only when the price was affordable.
	/// </summary>
	public void ClickUnlock()
	{
		AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Click unlock " + strSlotNameToUnlock);
		//---------------------------------------------------------Tutorial
		if(ObscuredPrefs.GetInt("Tutorial") == 25)
		{
			TutorialController.instance.Tutorial_ClickChose();
		}
		//---------------------------------------------------------End Tutorial

		JSONObject jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo[strSlotNameToUnlock];

		// The counter animation's end value is worked out before gameMoney is reduced on the next
		// line. Example: 500 money and a 200 price animate from 500 down to 300.
		StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney,(int)GamePlayManager.instance.gameMoney,
		                                                            (int)(GamePlayManager.instance.gameMoney - jsonSlotTmp["MoneyToUnlock"].f)));
		GamePlayManager.instance.gameMoney = GamePlayManager.instance.gameMoney - jsonSlotTmp["MoneyToUnlock"].f;

		// Own is replaced by removing it and adding it again, and the slot object is put back into
		// jsonSlotInfo under the same key.
		jsonSlotTmp.RemoveField("Own");
		jsonSlotTmp.AddField("Own",true);
		GamePlayManager.instance.jsonSlotInfo.RemoveField(strSlotNameToUnlock);
		GamePlayManager.instance.jsonSlotInfo.AddField(strSlotNameToUnlock,jsonSlotTmp);

		GamePlayManager.instance.SaveInfo();

		BGUnlockCharacter.GetComponent<Animator>().SetInteger("BarStatus",2);
		BGBlack.SetActive(false);

		// Redraws in the same order as OnEnable: the newly owned slot shows as empty, and the next
		// locked slot, if any, appears.
		CheckSlotsStatus();
		CheckSoldiersStatus();
		CheckSkillSlotStatus();
		CheckSkillStatus();
	}
	public void ClickCancel()
	{
		AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Cancel UnlockCharacterBar");
		// While the "isTutorial" flag is 1, the confirm popup can't be dismissed. This flag is a
		// different key from the "Tutorial" stage number.
		if(ObscuredPrefs.GetInt("isTutorial") == 1)
		{
			return;
		}
		BGUnlockCharacter.GetComponent<Animator>().SetInteger("BarStatus",2);
		BGBlack.SetActive(false);
	}
	public void ClickCancleBGSoldier()
	{
		AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Cancel PopUp not enough soldier/skill");
		BGSoldier.GetComponent<Animator>().SetInteger("BarStatus",2);
		BGBlack.SetActive(false);
	}

	public void ClickCancleBGNotChose()
	{
		AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Cancel PopUp not chose soldier/skill yet");
		BGNotChose.GetComponent<Animator>().SetInteger("BarStatus",2);
		BGBlack.SetActive(false);
	}


	/// <summary>
	/// Puts a roster soldier into the first empty character slot. It rejects buttons showing the
	/// lock sprite and soldiers already in an enabled, active slot. With all six slots filled,
	/// nothing happens.
	/// </summary>
	public void ChoseCharacter(GameObject obj)
	{
		AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Chose Character index " + obj.name + "to fight");

		//-------------------------------------------------------------------Tutorial
		if(ObscuredPrefs.GetInt("Tutorial") == 3)
		{
			// Tutorial stage 3 accepts only a soldier button whose name holds "0", stage 4 only one
			// holding "1" that is not placed yet, and stage 26 any soldier not placed yet; each then
			// moves the tutorial forward before normal handling goes on.
			if(!obj.name.Contains("0"))
			{
				return;
			}
			TutorialController.instance.Tutorial_4();
		}
		else if(ObscuredPrefs.GetInt("Tutorial") == 4)
		{
			if(!obj.name.Contains("1"))
			{
				return;
			}
			else
			{
				for(int a = 0 ; a < 6 ; a++)
				{
					if(arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().sprite == obj.GetComponent<UnityEngine.UI.Image>().sprite
					   && arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().enabled == true
					   && arrCharacterSlots[a].activeInHierarchy)
					{
						return;
					}
				}
				
				tut.GetComponent<TutorialController>().Tutorial_5();
			}
		}
		else if (ObscuredPrefs.GetInt("Tutorial") == 26)
		{
			for(int a = 0 ; a < 6 ; a++)
			{
				if(arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().sprite == obj.GetComponent<UnityEngine.UI.Image>().sprite
				   && arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().enabled == true
				   && arrCharacterSlots[a].activeInHierarchy)
				{
					return;
				}
			}
			TutorialController.instance.Tutorial_ClickBattle();
		}
		//-------------------------------------------------------------End tutorial


		if(obj.GetComponent<UnityEngine.UI.Image>().sprite == GamePlayManager.instance.imgLock)
		{
			return;
		}
		for(int a = 0 ; a < 6 ; a++)
		{
			if(arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().sprite == obj.GetComponent<UnityEngine.UI.Image>().sprite
			   && arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().enabled == true
			   && arrCharacterSlots[a].activeInHierarchy)
			{
				return;
			}
		}
		for(int a = 0 ; a < 6 ; a++)
		{
			if(arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().enabled == false)
			{
				arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().sprite = obj.GetComponent<UnityEngine.UI.Image>().sprite;
				arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().enabled = true;
				// Called before arrSlots changes, but it reads only slot sprites and Image states,
				// so the roster dims at once.
				CheckSoldiersStatus();
				// The soldier number is parsed from the button's name as an integer, so roster
				// button names must be plain numbers. SaveInfo then writes it into
				// Slot_(a+1).SoldierNumber.
				GamePlayManager.instance.arrSlots[a]= float.Parse(obj.name,System.Globalization.NumberStyles.Integer);
				SaveInfo();
				break;
			}
		}
	}

	/// <summary>
	/// Handles a tap on a character slot: a locked slot goes to the unlock flow, and a filled one
	/// is emptied. In the tutorial only "btnCharacter_3" responds, and only stage 24 moves the
	/// tutorial on and opens the unlock flow.
	/// </summary>
	public void RemoveChosenCharacter(GameObject obj)
	{
		if(ObscuredPrefs.GetInt("isTutorial") == 1)
		{
			if(!obj.name.Contains("btnCharacter_3"))
			{
				return;
			}
			if(ObscuredPrefs.GetInt("Tutorial") == 24)
			{
				TutorialController.instance.Tutorial_ClickUnlock();
				if(obj.GetComponent<UnityEngine.UI.Image>().sprite == GamePlayManager.instance.imgLock)
				{
					this.UnlockCharacterSlots(obj);
				}
			}
		}
		else
		{
			if(obj.GetComponent<UnityEngine.UI.Image>().sprite == GamePlayManager.instance.imgLock)
			{
				this.UnlockCharacterSlots(obj);
			}
			else
			{
				// Only the slot Image is cleared, and only when the saved SoldierNumber is
				// non-negative; arrSlots and the saved JSON keep the old number here.
				string strSlotName = "Slot_" + obj.name.Substring(13, 1);
				JSONObject jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo[strSlotName];
				if(jsonSlotTmp["SoldierNumber"].f >= 0)
				{
					obj.GetComponent<UnityEngine.UI.Image>().sprite = black;
					obj.GetComponent<UnityEngine.UI.Image>().enabled = false;
					AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Remove Chosen index " + jsonSlotTmp["SoldierNumber"].f + "");
				}
				CheckSoldiersStatus();
			}
		}
	}

	/// <summary>
	/// For each of Skill_1 to Skill_5, a level of 0 or less hides the frame. Otherwise the frame is
	/// shown with its level icons, texts, mana cost and sprite. Each skill owns three icons and
	/// three sprites at index a*3 + level - 1. Example: Skill_2 (a = 1) at level 2 gives 4, so
	/// icons 3 and 4 are on, icon 5 is off, and the sprite is arrSkillSprites[4].
	/// </summary>
	void CheckSkillStatus()
	{
		int ownedCount = 0;
		for(int a = 0 ; a < lengthOfSkillArray ; a++)
		{
			string nameSkill = "Skill_" + (a+1);
			JSONObject jsonSkillTmp = jsonSkillInfo[nameSkill];
			if(jsonSkillTmp["Level"].f <= 0)
			{
				FramesSkill[a].SetActive(false);

			}
			else
			{
				int levelSkill = a * 3 + (int)jsonSkillTmp["Level"].f - 1;
				FramesSkill[a].SetActive(true);
				for(int j = a * 3 ; j < levelSkill + 1 ; j ++)
				{
					iconLevels[j].SetActive(true);
				}
				// Counts down from this skill's last icon to just above the current level, turning
				// off icons left on from a higher level.
				for(int j =(a+1) * 3 - 1 ; j > levelSkill ; j --)
				{
					iconLevels[j].SetActive(false);
				}
				strSkillsTime[a].GetComponent<UnityEngine.UI.Text>().text = jsonSkillTmp["Time"].f + "";
				strSkillsDame[a].GetComponent<UnityEngine.UI.Text>().text = jsonSkillTmp["Dame"].f + "";
				strSkillsInfo[a].GetComponent<UnityEngine.UI.Text>().text = jsonSkillTmp["Info"].str;
				txtManas[a].text = jsonSkillTmp["PKUse"].f + "";
				skills[a].GetComponent<UnityEngine.UI.Image>().sprite = GamePlayManager.instance.arrSkillSprites[levelSkill];
				// A skill is dimmed when its current sprite matches an enabled skill slot. Because
				// the sprite encodes the level, a slot showing an older level's sprite doesn't
				// match.
				bool isChosen = false;
				for(int j = 0 ; j < 3 ; j++)
				{
					if(skills[a].GetComponent<UnityEngine.UI.Image>().sprite == arrSkillSlots[j].GetComponent<UnityEngine.UI.Image>().sprite
					   && arrSkillSlots[j].GetComponent<UnityEngine.UI.Image>().enabled == true)
					{
						skills[a].GetComponent<UnityEngine.UI.Image>().color = new Color32(100,100,100,255);
						isChosen = true;
					}
				}
				if(!isChosen)
				{
					skills[a].GetComponent<UnityEngine.UI.Image>().color = new Color32(255,255,255,255);
					ownedCount++;
				}
			}
		}
	}

	/// <summary>
	/// Uses the same lock walk as CheckSlotsStatus over Slot_7 to Slot_9, mapped to arrSkillSlots 0
	/// to 2. Here SoldierNumber is a 1-based skill number: it names "Skill_n" and picks sprite
	/// (n-1)*3 + level - 1. Example: SoldierNumber 3 at Level 1 reads Skill_3 and uses sprite 6.
	/// </summary>
	void CheckSkillSlotStatus()
	{
		for(int a = 6 ; a < 9 ; a++)
		{
			string strSlot = "Slot_" + (a+1);
			JSONObject jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo[strSlot];
			if(jsonSlotTmp["Own"].b == false)
			{
				arrSkillSlots[a-6].GetComponent<UnityEngine.UI.Image>().sprite = GamePlayManager.instance.imgLockSkill;
				arrSkillSlots[a-6].transform.parent.gameObject.SetActive(true);
				for(int b = a+1 ; b < 9 ; b++)
				{
					FramesSkillSlots[b-6].SetActive(false);
				}
				break;
			}
			else 
			{
				if(jsonSlotTmp["SoldierNumber"].f >= 0)
				{
					// The float is joined to the string as is, so a whole number such as 3 must
					// print as "3" to match the "Skill_3" key.
					string strSkill = "Skill_" + (jsonSlotTmp["SoldierNumber"].f);
					JSONObject jsonSkillTmp = jsonSkillInfo[strSkill];
					int levelSkillTmp = ((int)jsonSlotTmp["SoldierNumber"].f - 1) * 3 + (int)jsonSkillTmp["Level"].f - 1;
					arrSkillSlots[a-6].GetComponent<UnityEngine.UI.Image>().sprite = GamePlayManager.instance.arrSkillSprites[levelSkillTmp];
				}
				else
				{
					arrSkillSlots[a-6].GetComponent<UnityEngine.UI.Image>().sprite = black;
					arrSkillSlots[a-6].GetComponent<UnityEngine.UI.Image>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Puts a skill into the first empty skill slot and stores the number parsed from the button's
	/// name in arrSlots[a+6]. In the tutorial only stage 5 accepts a pick, and it skips the
	/// duplicate check. Outside the tutorial, a skill already in an enabled, active slot is
	/// rejected by sprite.
	/// </summary>
	public void ChoseSkill(GameObject obj)
	{
		if(ObscuredPrefs.GetInt("isTutorial") == 1)
		{
			if(ObscuredPrefs.GetInt("Tutorial") == 5)
			{
				tut.GetComponent<TutorialController>().Tutorial_6();
				for(int a = 0 ; a < 3 ; a++)
				{
					if(arrSkillSlots[a].GetComponent<UnityEngine.UI.Image>().enabled == false)
					{
						arrSkillSlots[a].GetComponent<UnityEngine.UI.Image>().sprite = obj.GetComponent<UnityEngine.UI.Image>().sprite;
						arrSkillSlots[a].GetComponent<UnityEngine.UI.Image>().enabled = true;
						// Parsed as a float, then cast back to int by CheckSkillSlotStatus, so
						// button names must be whole numbers from 1 to 5.
						GamePlayManager.instance.arrSlots[a+6]= float.Parse(obj.name,System.Globalization.NumberStyles.Float);
						SaveInfo();
						break;
					}
				}
				CheckSkillStatus();
			}
		}
		else
		{
			for(int a = 0 ; a < 3 ; a++)
			{
				if(arrSkillSlots[a].GetComponent<UnityEngine.UI.Image>().sprite == obj.GetComponent<UnityEngine.UI.Image>().sprite
				   && arrSkillSlots[a].GetComponent<UnityEngine.UI.Image>().enabled == true
				   && arrSkillSlots[a].activeInHierarchy)
				{
					return;
				}
			}
			for(int a = 0 ; a < 3 ; a++)
			{
				if(arrSkillSlots[a].GetComponent<UnityEngine.UI.Image>().enabled == false)
				{
					arrSkillSlots[a].GetComponent<UnityEngine.UI.Image>().sprite = obj.GetComponent<UnityEngine.UI.Image>().sprite;
					arrSkillSlots[a].GetComponent<UnityEngine.UI.Image>().enabled = true;
					GamePlayManager.instance.arrSlots[a+6]= float.Parse(obj.name,System.Globalization.NumberStyles.Float);
					SaveInfo();
					break;
				}
			}
			CheckSkillStatus();
		}
	}
	
	/// <summary>
	/// Blocked during the tutorial. A lock sprite goes to UnlockCharacterSlots, which sends short
	/// names to the skill-slot path. Otherwise the digit at index 9 plus 6 picks Slot_7 to Slot_9,
	/// and the Image is cleared as in RemoveChosenCharacter.
	/// </summary>
	public void RemoveChosenSkill(GameObject obj)
	{
		if(ObscuredPrefs.GetInt("isTutorial") == 1)
		{
			return;
		}
		if(obj.GetComponent<UnityEngine.UI.Image>().sprite == GamePlayManager.instance.imgLockSkill)
		{
			this.UnlockCharacterSlots(obj);
		}
		else
		{
			int slotNumber = int.Parse(obj.name.Substring(9, 1)) + 6;
			string strSlotName = "Slot_" + slotNumber;
			JSONObject jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo[strSlotName];
			if(jsonSlotTmp["SoldierNumber"].f >= 0)
			{
				obj.GetComponent<UnityEngine.UI.Image>().sprite = black;
				obj.GetComponent<UnityEngine.UI.Image>().enabled = false;
				AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Remove chosen skill index " + jsonSlotTmp["SoldierNumber"].f + "");
			}
			CheckSkillStatus();
		}
	}

	public void BackToMapchose()
	{
		// While the tutorial flag is set, stages 3 to 13 return, and so does any other stage up to
		// 26; only stages above 26 can go back.
		if(ObscuredPrefs.GetInt("isTutorial") != 0)
		{
			if(ObscuredPrefs.GetInt("Tutorial") >= 3 && ObscuredPrefs.GetInt("Tutorial") < 14)
			{
				return;
			}
			else if(ObscuredPrefs.GetInt("Tutorial") <= 26)
			{
				return;
			}
		}
		AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Back from ChoseCharacterToFight to mapchose");
		// Undoes ChoseMap: hides every fight bar, shows the map screen again and clears the replay
		// flag.
		for(int a = 0 ; a < objFightBars.Length ; a ++)
		{
			objFightBars[a].SetActive(false);
		}
		barOption.SetActive(true);
		objMapchose.SetActive(true);
		GamePlayManager.instance.isReplay = false;
	}
	/// <summary>
	/// The map screen's button: sets the map to fight on (1 to 30) and opens the army bars.
	/// </summary>
	public void ChoseMap(int map)
	{
		GamePlayManager.instance.mapNumber = map;
		barOption.SetActive(false);
		objMapchose.SetActive(false);
		for(int a = 0 ; a < objFightBars.Length ; a ++)
		{
			objFightBars[a].SetActive(true);
		}
	}
	/// <summary>
	/// Copies arrSlots[0] to arrSlots[8] into the SoldierNumber of Slot_1 to Slot_9, reattaches
	/// SlotInfo, and writes all of GamePlayManager.instance.jsonUser to "UserInfo". Every slot is
	/// rewritten on each call, so arrSlots must hold the current value for all nine. This class's
	/// own jsonUser field is not written; OnEnable reads the saved string again.
	/// </summary>
	void SaveInfo()
	{
		JSONObject jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo["Slot_1"];
		jsonSlotTmp.RemoveField("SoldierNumber");
		jsonSlotTmp.AddField("SoldierNumber",GamePlayManager.instance.arrSlots[0]);
		GamePlayManager.instance.jsonSlotInfo.RemoveField("Slot_1");
		GamePlayManager.instance.jsonSlotInfo.AddField("Slot_1",jsonSlotTmp);
		
		jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo["Slot_2"];
		jsonSlotTmp.RemoveField("SoldierNumber");
		jsonSlotTmp.AddField("SoldierNumber",GamePlayManager.instance.arrSlots[1]);
		GamePlayManager.instance.jsonSlotInfo.RemoveField("Slot_2");
		GamePlayManager.instance.jsonSlotInfo.AddField("Slot_2",jsonSlotTmp);
		
		jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo["Slot_3"];
		jsonSlotTmp.RemoveField("SoldierNumber");
		jsonSlotTmp.AddField("SoldierNumber",GamePlayManager.instance.arrSlots[2]);
		GamePlayManager.instance.jsonSlotInfo.RemoveField("Slot_3");
		GamePlayManager.instance.jsonSlotInfo.AddField("Slot_3",jsonSlotTmp);
		
		jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo["Slot_4"];
		jsonSlotTmp.RemoveField("SoldierNumber");
		jsonSlotTmp.AddField("SoldierNumber",GamePlayManager.instance.arrSlots[3]);
		GamePlayManager.instance.jsonSlotInfo.RemoveField("Slot_4");
		GamePlayManager.instance.jsonSlotInfo.AddField("Slot_4",jsonSlotTmp);
		
		jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo["Slot_5"];
		jsonSlotTmp.RemoveField("SoldierNumber");
		jsonSlotTmp.AddField("SoldierNumber",GamePlayManager.instance.arrSlots[4]);
		GamePlayManager.instance.jsonSlotInfo.RemoveField("Slot_5");
		GamePlayManager.instance.jsonSlotInfo.AddField("Slot_5",jsonSlotTmp);
		
		jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo["Slot_6"];
		jsonSlotTmp.RemoveField("SoldierNumber");
		jsonSlotTmp.AddField("SoldierNumber",GamePlayManager.instance.arrSlots[5]);
		GamePlayManager.instance.jsonSlotInfo.RemoveField("Slot_6");
		GamePlayManager.instance.jsonSlotInfo.AddField("Slot_6",jsonSlotTmp);
		
		jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo["Slot_7"];
		jsonSlotTmp.RemoveField("SoldierNumber");
		jsonSlotTmp.AddField("SoldierNumber",GamePlayManager.instance.arrSlots[6]);
		GamePlayManager.instance.jsonSlotInfo.RemoveField("Slot_7");
		GamePlayManager.instance.jsonSlotInfo.AddField("Slot_7",jsonSlotTmp);
		
		jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo["Slot_8"];
		jsonSlotTmp.RemoveField("SoldierNumber");
		jsonSlotTmp.AddField("SoldierNumber",GamePlayManager.instance.arrSlots[7]);
		GamePlayManager.instance.jsonSlotInfo.RemoveField("Slot_8");
		GamePlayManager.instance.jsonSlotInfo.AddField("Slot_8",jsonSlotTmp);
		
		jsonSlotTmp = GamePlayManager.instance.jsonSlotInfo["Slot_9"];
		jsonSlotTmp.RemoveField("SoldierNumber");
		jsonSlotTmp.AddField("SoldierNumber",GamePlayManager.instance.arrSlots[8]);
		GamePlayManager.instance.jsonSlotInfo.RemoveField("Slot_9");
		GamePlayManager.instance.jsonSlotInfo.AddField("Slot_9",jsonSlotTmp);
		
		// SlotInfo is replaced by removing and adding it, so the saved string carries the updated
		// slot object.
		GamePlayManager.instance.jsonUser.RemoveField("SlotInfo");
		GamePlayManager.instance.jsonUser.AddField("SlotInfo",GamePlayManager.instance.jsonSlotInfo);
		
		// The old key is deleted before the new string is written under the same name.
		ObscuredPrefs.DeleteKey("UserInfo");
		ObscuredPrefs.SetString("UserInfo",GamePlayManager.instance.jsonUser.ToString());
	}
	
	public void StartFight()
	{
		AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Play Game");
		// Tutorial stages 7 to 25 block starting a battle. From 26 on the tutorial is marked
		// as finished before the checks run, so it stays finished even if a slot turns out to be
		// empty.
		if(ObscuredPrefs.GetInt("isTutorial") == 1)
		{
			if(ObscuredPrefs.GetInt("Tutorial") > 6 && ObscuredPrefs.GetInt("Tutorial") < 26)
			{
				return;
			}
			else if (ObscuredPrefs.GetInt("Tutorial") == 6 || ObscuredPrefs.GetInt("Tutorial") >= 20)
			{
				// From stage 26 on, the tutorial is closed by clearing the flag and setting stage
				// 30; stage 6 moves on to tutorial step 7 instead.
				if(ObscuredPrefs.GetInt("Tutorial") >= 20)
				{
					ObscuredPrefs.SetInt("isTutorial",0);
					ObscuredPrefs.SetInt("Tutorial",30); 
					TutorialController.instance.DisableFinger();
				}
				else
				{
					tut.GetComponent<TutorialController>().Tutorial_7();
				}
				// Each character and skill slot Image must be enabled. The check looks only at
				// Image.enabled, not at whether the slot's frame is active or locked.
				for(int a = 0 ; a < arrCharacterSlots.Length ; a++)
				{
					if(arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().enabled == false)
					{
						BGNotChose.SetActive(true);
						BGNotChose.GetComponent<Animator>().SetInteger("BarStatus",1);
						BGBlack.SetActive(true);
						return;
					}
				}
				for(int a = 0 ; a < arrSkillSlots.Length ; a++)
				{
					if(arrSkillSlots[a].GetComponent<UnityEngine.UI.Image>().enabled == false)
					{
						BGNotChose.SetActive(true);
						BGNotChose.GetComponent<Animator>().SetInteger("BarStatus",1);
						BGBlack.SetActive(true);
						return;
					}
				}
				// Starts the battle: the ally and enemy lists are cleared and
				// GamePlayManager.OnEnable is called directly. The loading effect shows after 0.7
				// s and scene index 1 loads after 1.4 s. Invoke looks the methods up by name, so
				// LoadEffect and PlayGame must keep their names.
				btnFight.GetComponent<Animator>().SetBool("isBattle", true);
				GamePlayManager.instance.lstAlly.Clear();
				GamePlayManager.instance.lstEnemy.Clear();
				GamePlayManager.instance.OnEnable();
				Invoke("LoadEffect", 0.7f);
				Invoke("PlayGame" ,1.4f);
			}
		}
		else
		{
			for(int a = 0 ; a < arrCharacterSlots.Length ; a++)
			{
				if(arrCharacterSlots[a].GetComponent<UnityEngine.UI.Image>().enabled == false)
				{
					BGNotChose.SetActive(true);
					BGNotChose.GetComponent<Animator>().SetInteger("BarStatus",1);
					BGBlack.SetActive(true);
					return;
				}
			}
			for(int a = 0 ; a < arrSkillSlots.Length ; a++)
			{
				if(arrSkillSlots[a].GetComponent<UnityEngine.UI.Image>().enabled == false)
				{
					BGNotChose.SetActive(true);
					BGNotChose.GetComponent<Animator>().SetInteger("BarStatus",1);
					BGBlack.SetActive(true);
					return;
				}
			}
			btnFight.GetComponent<Animator>().SetBool("isBattle", true);
			GamePlayManager.instance.lstAlly.Clear();
			GamePlayManager.instance.lstEnemy.Clear();
			GamePlayManager.instance.OnEnable();
			Invoke("LoadEffect", 0.7f);
			Invoke("PlayGame" ,1.4f);
		}
	}

	void LoadEffect()
	{
		effectLoadingScene.SetActive(true);
	}

	void PlayGame()
	{
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Packs the visible frames to the front. All frames go back to their home positions; then, for
	/// each position a whose own frame is hidden or already moved, the next visible, unmoved frame
	/// after it takes position a. Example with frames 0 and 2 hidden and 1 and 3 visible: frame 1
	/// moves to position 0, then frame 3 moves to position 1.
	/// </summary>
	void SortArmySlot()
	{
		for(int a = 0 ; a < lengthOfArray ; a ++)
		{
			arrayIsChangePos[a] = false;
			Frames[a].transform.localPosition = arrayArmyPos[a];
		}
		
		for(int a = 0 ; a < lengthOfArray ; a++)
		{
			// A position counts as free when its own frame is hidden or has already moved forward;
			// either way, nothing is left standing there.
			if(Frames[a].activeInHierarchy == false || arrayIsChangePos[a] == true)
			{
				for(int b = a + 1; b < lengthOfArray ; b++)
				{
					if(Frames[b].activeInHierarchy == true && arrayIsChangePos[b] == false)
					{
						Frames[b].transform.localPosition = arrayArmyPos[a];
						arrayIsChangePos[b] = true;
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the same packing as SortArmySlot over the five skill frames, so skills hidden at level
	/// 0 leave no gaps.
	/// </summary>
	void SortSkillSlot()
	{
		for(int a = 0 ; a < lengthOfSkillArray ; a ++)
		{
			arrayIsSkillChangePos[a] = false;
			FramesSkill[a].transform.localPosition = arraySkillPos[a];
		}
		
		for(int a = 0 ; a < lengthOfSkillArray ; a++)
		{
			if(FramesSkill[a].activeInHierarchy == false || arrayIsSkillChangePos[a] == true)
			{
				for(int b = a + 1; b < lengthOfSkillArray ; b++)
				{
					if(FramesSkill[b].activeInHierarchy == true && arrayIsSkillChangePos[b] == false)
					{
						FramesSkill[b].transform.localPosition = arraySkillPos[a];
						arrayIsSkillChangePos[b] = true;
						break;
					}
				}
			}
		}
	}
}
