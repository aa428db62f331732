/*
 * Drives the character shop panel: each time it is enabled it parses the saved user JSON from
 * ObscuredPrefs and marks each soldier in arrSoldierName as owned or for sale. Choosing a soldier
 * (LoadCharacterInfo) copies that soldier's JSON stats into float fields and opens the upgrade
 * bar. BuySoldier, UpgradeLevel and UpgradeSkill change those floats and the shared money in
 * GamePlayManager, then SaveCurrentCharacterInfo writes them back into the JSON tree and re-saves
 * the whole string. LoadCharacterInfo must run before the others, since they rely on
 * strCurrCharacterName and jsonCurrCharacter. Tutorial step numbers read from prefs gate several
 * of these actions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShopCharacterManager : MonoBehaviour {
	#region Main Variable
	public GameObject objAva,txtTotalMoney,indexBar,btnBuy,btnUpgrade,chain;
	public Text txtName,txtMoney,txtDame,txtHP,txtSpeed,txtArmor,txtSkill,txtPoint;
	/// <summary>
	/// iconMoney and iconOwn are indexed in step with arrSoldierName, and CharacterAnimations
	/// follows the same order in LoadIconOnBar. arrParticles[0] plays on a level upgrade and
	/// arrParticles[1] to [4] on the four stat upgrades.
	/// </summary>
	public GameObject[] iconMoney,iconOwn,CharacterAnimations, iconPlus,arrParticles;
	/// <summary>
	/// imgPlus[1] is shown on the plus buttons while skill points remain and imgPlus[0] when none
	/// are left.
	/// </summary>
	public Sprite[] iconSoldiers,imgPlus;
	public GameObject particleBuy;
	public GameObject bgBlack,bgBlackBuyGold;
	public GameObject BGBuyGold;
	public GameObject txtMoneyNeedToBuy;
	public GameObject barUpgrade;
	/// <summary>
	/// These names are the keys under "CharacterInfo" in the save and fix the index order of the
	/// icon arrays and of the cases in LoadIconOnBar, so all of them must change together.
	/// </summary>
	string[] arrSoldierName = {"Farmer","SwordMan","Spearman","Shielder","Gunner","Knight","Thunder",
								"Mage","Medic","Assasin","Mighty Knight","Skeleton","Armor Skeleton",
								"Boomer","Tanker","The Claw","The Rock","Red Murder","Devil canon","Death Ray","Spliter"};
	/// <summary>
	/// Working copy of the selected soldier's JSON values; changes stay in memory until
	/// SaveCurrentCharacterInfo writes them.
	/// </summary>
	float fPoint,fDame,fHp,fSpeed,fArmor,fMoney,fMoneyToUpgrade;
	string strCurrCharacterName;
	/// <summary>
	/// jsonUser is the whole parsed save, jsonCharacterInfo its "CharacterInfo" node, and
	/// jsonCurrCharacter the selected soldier's node; the OnEnable loop also reassigns
	/// jsonCurrCharacter, leaving it on the last name until a soldier is chosen.
	/// </summary>
	JSONObject jsonUser,jsonCharacterInfo,jsonCurrCharacter;
	Animator animMoveEffect;
	AudioSource audioUpgrade;
	#endregion

	#region Constructor
	void Awake()
	{
		audioUpgrade = barUpgrade.GetComponent<AudioSource>();
	}
	/// <summary>
	/// Re-reads the save on every enable, so purchases made elsewhere show up when the panel
	/// reopens.
	/// </summary>
	void OnEnable () 
	{
		indexBar.GetComponent<IndexBarController>().CharacterScene();
		jsonUser = new JSONObject(ObscuredPrefs.GetString("UserInfo"), false);
		jsonCharacterInfo = jsonUser["CharacterInfo"];
		animMoveEffect = barUpgrade.GetComponent<Animator>();
		for (int i = 0; i < arrSoldierName.Length; i++) 
		{
			jsonCurrCharacter = jsonCharacterInfo[arrSoldierName[i]];
			if(jsonCurrCharacter["Own"].b.Equals(true)) //if soldier is bought
			{
				iconMoney[i].SetActive(false); // disable the icon money(show yellow icon) 
				iconOwn[i].SetActive(true); //enable the own icon(show green icon)
			}	
			else //is not bought
			{
				iconMoney[i].SetActive(true); // icon money is show
				iconOwn[i].SetActive(false); //own icon is disable
			}
		}
		// Clears particles left active from an earlier visit.
		for (int i = 0; i < arrParticles.Length; i++) 
		{
			arrParticles[i].SetActive(false); //Particle character
		}
		if(ObscuredPrefs.GetInt("isTutorial")==1)
		{
			TutorialController.instance.Tutorial_CharacterUpgradeScene();
		}
	}
	#endregion
	/// <summary>
	/// In tutorial mode only "Spearman" gets past the guard. Past tutorial step 17 the method
	/// refreshes only the plus icons from the in-memory fPoint and returns without reloading stats.
	/// Otherwise it loads the stats and fills the bar.
	/// </summary>
	public void LoadCharacterInfo(string strCharacterName)
	{
		AndroidGoogleAnalytics.Instance.SendEvent("Button","Click","Chose to upgrade/buy" + strCharacterName);
		barUpgrade.SetActive(true);
		if(ObscuredPrefs.GetInt("isTutorial")==1)
		{
			// Other soldiers return here after barUpgrade has already been activated.
			if(strCharacterName != "Spearman")
			{
				return;
			}
			if(ObscuredPrefs.GetInt("Tutorial") > 17)
			{
				if(fPoint>0)// hien plus neu diem>0 hoac an 
				{
					for (int i = 0; i < iconPlus.Length; i++)
					{
						iconPlus[i].GetComponent<Image>().sprite = imgPlus[1];
					}
				}
				else
				{
					for (int i = 0; i < iconPlus.Length; i++)
					{
						iconPlus[i].GetComponent<Image>().sprite = imgPlus[0];
					}
				}
				return;				
			}
			TutorialController.instance.Tutorial_BarUpgradeScene();
			
		}
		// Example: a node with Point 2 and Dame 10 sets fPoint 2, so the plus icons below use
		// imgPlus[1] and txtDame shows 10.
		strCurrCharacterName = strCharacterName;
		jsonCurrCharacter = jsonCharacterInfo[strCharacterName];
		fPoint = jsonCurrCharacter["Point"].f;
		fDame = jsonCurrCharacter["Dame"].f;
		fHp = jsonCurrCharacter["HP"].f;
		fSpeed = jsonCurrCharacter["Speed"].f;
		fArmor = jsonCurrCharacter["Armor"].f;
		fMoney = jsonCurrCharacter["MoneyToBuy"].f;
		fMoneyToUpgrade = jsonCurrCharacter["MoneyToUpgrade"].f;

		if(fPoint > 0)// hien plus neu diem>0 hoac an 
		{
			for (int i = 0; i < iconPlus.Length; i++)
			{
				iconPlus[i].GetComponent<Image>().sprite = imgPlus[1];
			}
		}
		else
		{
			for (int i = 0; i < iconPlus.Length; i++)
			{
				iconPlus[i].GetComponent<Image>().sprite = imgPlus[0];
			}
		}

		// Own picks the mode: owned soldiers show the upgrade button and MoneyToUpgrade, the
		// others show the buy button, the chain and MoneyToBuy.
		if(jsonCurrCharacter["Own"].b.Equals(true))
		{
			btnBuy.SetActive(false);
			btnUpgrade.SetActive(true);
			chain.SetActive(false);
			LoadIconOnBar(strCharacterName,true);

			//Load money
			txtMoney.GetComponent<Text>().text = fMoneyToUpgrade.ToString();
		}
		else 
		{
			btnBuy.SetActive(true);
			btnUpgrade.SetActive(false);
			chain.SetActive(true);
			LoadIconOnBar(strCharacterName,false);

			//load money
			txtMoney.GetComponent<Text>().text = fMoney.ToString();
		}
		//load UI
		txtName.text = strCharacterName;
		txtDame.text = fDame.ToString();
		txtHP.text = fHp.ToString();
		txtSpeed.text = fSpeed.ToString();
		txtArmor.text = fArmor.ToString();
		txtSkill.text = jsonCurrCharacter["Skill"].str;
		txtPoint.text = "Point: " + fPoint.ToString();
		bgBlack.SetActive(true);
		// Status 1 here and 2 in CancelUpgradeBar drive the upgrade bar's Animator.
		animMoveEffect.SetInteger("Status",1);
	}

	/// <summary>
	/// Hides every active preview animation, then shows the one for the given name. For owned
	/// soldiers it also sets isBought and calls ChangeStatusCharacter. A name with no case leaves
	/// all previews hidden, and isBought is never set back to false here.
	/// </summary>
	void LoadIconOnBar(string strSoldierName,bool isBought)
	{
		for (int i = 0; i < CharacterAnimations.Length; i++) 
		{
			if(CharacterAnimations[i].activeInHierarchy)
			{
				CharacterAnimations[i].SetActive(false);
			}
		}
		// Each case uses the name's index in arrSoldierName, e.g. "Mage" is 7.
		switch (strSoldierName) 
		{
			case "Farmer":
				CharacterAnimations[0].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[0].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[0].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "SwordMan":
				CharacterAnimations[1].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[1].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[1].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Spearman":
				CharacterAnimations[2].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[2].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[2].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Shielder":
				CharacterAnimations[3].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[3].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[3].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Gunner":
				CharacterAnimations[4].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[4].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[4].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Knight":
				CharacterAnimations[5].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[5].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[5].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Thunder":
				CharacterAnimations[6].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[6].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[6].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Mage":
				CharacterAnimations[7].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[7].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[7].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Medic":
				CharacterAnimations[8].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[8].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[8].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Assasin":
				CharacterAnimations[9].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[9].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[9].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Mighty Knight":
				CharacterAnimations[10].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[10].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[10].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Skeleton":
				CharacterAnimations[11].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[11].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[11].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Armor Skeleton":
				CharacterAnimations[12].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[12].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[12].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Boomer":
				CharacterAnimations[13].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[13].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[13].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Tanker":
				CharacterAnimations[14].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[14].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[14].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "The Claw":
				CharacterAnimations[15].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[15].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[15].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "The Rock":
				CharacterAnimations[16].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[16].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[16].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Red Murder":
				CharacterAnimations[17].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[17].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[17].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Devil canon":
				CharacterAnimations[18].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[18].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[18].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Death Ray":
				CharacterAnimations[19].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[19].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[19].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
			case "Spliter":
				CharacterAnimations[20].SetActive(true);
				if(isBought)
				{
					CharacterAnimations[20].GetComponent<CharacterAnimationController>().isBought = true;
					CharacterAnimations[20].GetComponent<CharacterAnimationController>().ChangeStatusCharacter();
				}
				break;
		}
	}
	
	//Buy soldier
	public void BuySoldier()
	{
		AndroidGoogleAnalytics.Instance.SendEvent("Button","Click","Buy Soldier" + strCurrCharacterName);
		// Example: money 1500 and price 1000 leave 500, which is not negative, so the purchase
		// goes ahead.
		if (GamePlayManager.instance.gameMoney - fMoney >= 0)
		{
			if(ObscuredPrefs.GetInt("isTutorial") == 1 )
			{

				TutorialController.instance.Tutorial_Buy();

			}
			particleBuy.SetActive(true);
			// The counter runs from the old total to the new one and is started before the
			// subtraction below, so both ends come from the pre-purchase money; the cast to int
			// drops any fraction.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney,(int)GamePlayManager.instance.gameMoney,(int)(GamePlayManager.instance.gameMoney - fMoney)));

			GamePlayManager.instance.gameMoney = GamePlayManager.instance.gameMoney - fMoney;

			// jsonCurrCharacter still has Own false at this point; SaveCurrentCharacterInfo,
			// called further down, sets it true and saves again.
			jsonCharacterInfo.RemoveField(strCurrCharacterName);
			jsonCharacterInfo.AddField(strCurrCharacterName,jsonCurrCharacter);

			jsonUser.RemoveField("Money");
			jsonUser.AddField("Money",GamePlayManager.instance.gameMoney);

			jsonUser.RemoveField("CharacterInfo");
			jsonUser.AddField("CharacterInfo",jsonCharacterInfo);

			// This save stores the new money; the Own flag is stored by the second save in
			// SaveCurrentCharacterInfo.
			ObscuredPrefs.SetString("UserInfo",jsonUser.ToString());

			btnBuy.SetActive(false);
			btnUpgrade.SetActive(true);
			txtMoney.GetComponent<Text>().text = fMoneyToUpgrade.ToString();
			chain.SetActive(false);

			LoadIconOnBar(strCurrCharacterName,true);
			SaveCurrentCharacterInfo();
			// Reparses the saved string so GamePlayManager's money and the total text match what
			// was just written.
			UpdateMoneyAndStar();

			for (int i = 0; i < arrSoldierName.Length; i++) 
			{
				JSONObject jsonCharacter = jsonCharacterInfo[arrSoldierName[i]];
				if(jsonCharacter["Own"].b.Equals(true)) //if soldier is bought
				{
					iconMoney[i].SetActive(false); // disable show icon money(yellow icon)
					iconOwn[i].SetActive(true); // enable show icon if bought
				}	
				else //is not bought
				{
					iconMoney[i].SetActive(true); //show icon money
					iconOwn[i].SetActive(false);//disable icon own
				}
			}
		}
		else
		{
			// Not enough money: closes the upgrade bar and opens the buy-gold bar with the
			// shortfall based on the purchase price.
			CancelUpgradeBar();
			StartCoroutine(DelayBuyGoldBar(false));
			return;
		}
	}
	
	/// <summary>
	/// Spends fMoneyToUpgrade for one skill point, moves the price up one step, saves, and reloads
	/// the bar.
	/// </summary>
	public void UpgradeLevel()
	{
		AndroidGoogleAnalytics.Instance.SendEvent("Button","Click","Upgrade Level " + strCurrCharacterName);
		if(GamePlayManager.instance.gameMoney >= fMoneyToUpgrade)
		{
			// Past tutorial step 17, during the tutorial, it returns with no money spent and
			// nothing saved.
			if(ObscuredPrefs.GetInt("Tutorial") > 17 
				&& ObscuredPrefs.GetInt("isTutorial")==1)
			{
				return;
			}
			if(ObscuredPrefs.GetInt("Tutorial") == 17) 
			{
				TutorialController.instance.Tutorial_Upgrade();

			}
			if(GamePlayManager.instance.isOnSound)
			{
				audioUpgrade.Play();
			}
			arrParticles[0].SetActive(true);
			fPoint++;
			GamePlayManager.instance.gameMoney = GamePlayManager.instance.gameMoney - fMoneyToUpgrade;

			// The money was already reduced, so the start value adds the cost back, e.g. 1500
			// after a 500 upgrade counts from 2000 to 1500.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney,(int)(GamePlayManager.instance.gameMoney + fMoneyToUpgrade) ,(int)GamePlayManager.instance.gameMoney));
			// Runs after paying, so the price just paid is the old one and the label shows the
			// next one.
			NextMoney();
			txtMoney.GetComponent<Text>().text = fMoneyToUpgrade.ToString();

			txtPoint.GetComponent<Text>().text = "Point :" + fPoint.ToString();
			GamePlayManager.instance.UpgradeCount++;


			jsonUser.RemoveField("Money");
			jsonUser.AddField("Money",GamePlayManager.instance.gameMoney);
			// Expects a "RewardManager" node in the save; its UpgradeCount mirrors
			// GamePlayManager's counter.
			jsonUser["RewardManager"].RemoveField("UpgradeCount");
			jsonUser["RewardManager"].AddField("UpgradeCount",GamePlayManager.instance.UpgradeCount);
			ObscuredPrefs.SetString("UserInfo",jsonUser.ToString());
		}
		else
		{
			CancelUpgradeBar();
			StartCoroutine(DelayBuyGoldBar(true));
			return;
		}

		// Saves the new point and price (this also sets Own true), then LoadCharacterInfo rebuilds
		// the bar from the fields just written.
		SaveCurrentCharacterInfo();
		UpdateMoneyAndStar();
		LoadCharacterInfo(strCurrCharacterName);
	}
	/// <summary>
	/// The flag is true when called from UpgradeLevel and false from BuySoldier, choosing which
	/// price the shortfall uses; e.g. price 2000 with money 1200 shows 800.
	/// </summary>
	IEnumerator DelayBuyGoldBar(bool isbought)
	{
		yield return new WaitForSeconds(0.5F);
		if(!isbought)
		{
			txtMoneyNeedToBuy.GetComponent<Text>().text = (fMoney - GamePlayManager.instance.gameMoney).ToString();
		}
		else
		{
			txtMoneyNeedToBuy.GetComponent<Text>().text = (fMoneyToUpgrade - GamePlayManager.instance.gameMoney).ToString();
		}
		BGBuyGold.SetActive(true);
		BGBuyGold.GetComponent<Animator>().SetInteger("BarStatus",1);
		bgBlackBuyGold.SetActive(true);
	}
	/// <summary>
	/// Reopens the upgrade bar for the last chosen soldier, but only if this panel is still active.
	/// </summary>
	public void CancleBuyGold()
	{
		if(gameObject.activeInHierarchy)
		{
			LoadCharacterInfo(strCurrCharacterName);
		}
	}
	/// <summary>
	/// Replaces GamePlayManager's jsonUser with a fresh parse of the save; this class's own
	/// jsonUser stays a separate object.
	/// </summary>
	void UpdateMoneyAndStar()
	{
		GamePlayManager.instance.jsonUser = new JSONObject(ObscuredPrefs.GetString("UserInfo"), false);
		txtTotalMoney.GetComponent<Text>().text = GamePlayManager.instance.jsonUser["Money"].f.ToString();
		GamePlayManager.instance.gameMoney = GamePlayManager.instance.jsonUser["Money"].f;
		GamePlayManager.instance.fStars = GamePlayManager.instance.jsonUser["Star"].f;
	}

	#region Save & Upgrade
	/// <summary>
	/// iIndex 1 to 4 raise Dame, HP, Speed and Armor. Any other index still spends a point without
	/// changing a stat, and nothing happens when fPoint is zero or less.
	/// </summary>
	public void UpgradeSkill(int iIndex)
	{
		if(fPoint>0)
		{
			if(ObscuredPrefs.GetInt("Tutorial") == 18) 
			{
				TutorialController.instance.Tutorial_UpgradePlus();
			}
			switch (iIndex) 
			{
				case 1:
					fDame = AddDame();
					txtDame.GetComponent<Text>().text = fDame.ToString();
					AndroidGoogleAnalytics.Instance.SendEvent("Button","Click","Upgrade dame of " + strCurrCharacterName);
					break;
				case 2:
					fHp = AddHp();
					txtHP.GetComponent<Text>().text = fHp.ToString();
					AndroidGoogleAnalytics.Instance.SendEvent("Button","Click","Upgrade HP of " + strCurrCharacterName);
					break;
				case 3:
					fSpeed = AddSpeed();
					txtSpeed.GetComponent<Text>().text = fSpeed.ToString();
					AndroidGoogleAnalytics.Instance.SendEvent("Button","Click","Upgrade speed of " + strCurrCharacterName);
					break;
				case 4:
					fArmor = AddArmor();
					txtArmor.GetComponent<Text>().text = fArmor.ToString();
					AndroidGoogleAnalytics.Instance.SendEvent("Button","Click","Upgrade Armor of " + strCurrCharacterName);
					break;
			}
			// Example: Dame 10 with 2 points becomes Dame 15 with 1 point, which is then saved and
			// reloaded.
			fPoint--;
			txtPoint.GetComponent<Text>().text = "Point :" + fPoint.ToString();
			SaveCurrentCharacterInfo();
			LoadCharacterInfo(strCurrCharacterName);
		}
		
	}
	/// <summary>
	/// Writes all eight values from the float working copy, so anything set in jsonCurrCharacter
	/// and not mirrored in those floats is lost. Own is always written as true; in this file it is
	/// called only after a buy, a level upgrade or a stat upgrade.
	/// </summary>
	void SaveCurrentCharacterInfo()
	{
		jsonCurrCharacter.RemoveField("Dame");
		jsonCurrCharacter.RemoveField("HP");
		jsonCurrCharacter.RemoveField("Speed");
		jsonCurrCharacter.RemoveField("Armor");
		jsonCurrCharacter.RemoveField("MoneyToBuy");
		jsonCurrCharacter.RemoveField("MoneyToUpgrade");
		jsonCurrCharacter.RemoveField("Point");
		jsonCurrCharacter.RemoveField("Own");

		jsonCurrCharacter.AddField("Dame",fDame);
		jsonCurrCharacter.AddField("HP",fHp);
		jsonCurrCharacter.AddField("Speed",fSpeed);
		jsonCurrCharacter.AddField("Armor",fArmor);
		jsonCurrCharacter.AddField("MoneyToBuy",fMoney);
		jsonCurrCharacter.AddField("MoneyToUpgrade",fMoneyToUpgrade);
		jsonCurrCharacter.AddField("Point",fPoint);
		jsonCurrCharacter.AddField("Own",true);

		jsonCharacterInfo.RemoveField(strCurrCharacterName);
		jsonCharacterInfo.AddField(strCurrCharacterName,jsonCurrCharacter);

		jsonUser.RemoveField("CharacterInfo");
		jsonUser.AddField("CharacterInfo",jsonCharacterInfo);
		ObscuredPrefs.SetString("UserInfo",jsonUser.ToString());             
	}
	/// <summary>
	/// Each Add helper plays its stat particle and returns the raised value without storing it:
	/// Dame +5, HP +20, Speed +1 and Armor +5.
	/// </summary>
	float AddDame()
	{
		arrParticles[1].SetActive(true);
		return fDame + 5;
	}
	float AddHp()
	{
		arrParticles[2].SetActive(true);
		return fHp + 20;
	}
	float AddSpeed()
	{
		arrParticles[3].SetActive(true);
		return fSpeed + 1f;
	}
	float AddArmor()
	{
		arrParticles[4].SetActive(true);
		return fArmor + 5;
	}
	/// <summary>
	/// Upgrade price ladder: 500 to 1000, 1000 to 2000, 2000 to 5000, and any other value,
	/// including 5000, 10000 or 750, becomes 10000. It uses exact float comparison.
	/// </summary>
	void NextMoney()
	{
		if(fMoneyToUpgrade == 500)
		{
			fMoneyToUpgrade = 1000;
		}
		else if(fMoneyToUpgrade == 1000)
		{
			fMoneyToUpgrade = 2000;
		}
		else if(fMoneyToUpgrade == 2000)
		{
			fMoneyToUpgrade = 5000;
		}
		else
		{
			fMoneyToUpgrade = 10000;
		}
	}
	#endregion
	/// <summary>
	/// During the tutorial the bar closes only at step 19, so at other steps it stays open, even
	/// when BuySoldier or UpgradeLevel call this for lack of money.
	/// </summary>
	public void CancelUpgradeBar()
	{
		AndroidGoogleAnalytics.Instance.SendEvent("Button","Click","Cancel UpgradeBar of " + strCurrCharacterName);
		if(ObscuredPrefs.GetInt("isTutorial") == 1)
		{
			if(ObscuredPrefs.GetInt("Tutorial") == 19) 
			{
				TutorialController.instance.Tutorial_X();
				bgBlack.SetActive(false);
				animMoveEffect.SetInteger("Status",2);
			}
		}
		else
		{
			bgBlack.SetActive(false);
			animMoveEffect.SetInteger("Status",2);
		}
	}
}
