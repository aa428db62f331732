/*
 * Runs an achievement panel of 36 reward slots, laid out as nine categories with four tiers each.
 * Each time the panel is enabled, OnEnable reads the saved user record, shows its money and hides
 * every claim button and claimed mark. CheckReward then compares counters and flags in
 * GamePlayManager.instance.jsonRewarInfo against thresholds, lifts the blacks overlay of each
 * unlocked slot, and shows either its claim button or its claimed mark. GetReward takes a reward
 * key and adds that key's fixed amount to GamePlayManager.instance.gameMoney. It also sets the
 * key's flag to true, copies the total into jsonUser, calls SaveInfo, and swaps the slot's button
 * for its mark.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Expects its own AudioSource and a parent object that carries a ScrollRect; OnEnable fetches
/// both.
/// </summary>
public class AwardManager : MonoBehaviour {

	/// <summary>
	/// Parallel arrays indexed by slot: btnReceive holds the claim buttons, imgReceived the claimed
	/// marks, and blacks the overlays that are turned off once a slot's condition is met. Indices
	/// 0–8 are the first tier of the nine categories, 9–17 the second, 18–26 the third and 27–35
	/// the fourth. Category c's tiers therefore sit at c, c+9, c+18 and c+27. Every array needs at
	/// least 36 entries.
	/// </summary>
	public GameObject[] btnReceive, imgReceived, blacks;
	/// <summary>
	/// indexBar and optionBar are used only to reach their controllers in OnEnable. txtTotalMoney
	/// is both the label whose Text shows the balance and the object handed to the count-up
	/// coroutine in every claim.
	/// </summary>
	public GameObject indexBar, txtTotalMoney, optionBar;

	/// <summary>
	/// Parsed again from the UserInfo preference on every enable. GetReward keeps its Money field
	/// equal to gameMoney after each claim by removing the field and adding it back.
	/// </summary>
	JSONObject jsonUser;

    /// <summary>
    /// Assigned only at the end of OnEnable, so GetReward assumes the panel has been enabled at
    /// least once before a claim button is pressed.
    /// </summary>
    AudioSource audioClaim;

    /// <summary>
    /// Cached so every claim branch can write the new total straight to the label.
    /// </summary>
    Text txtTotalMoneyComponent;
	/// <summary>
	/// Runs on every enable, so slot visibility is rebuilt from the current counters and flags on
	/// each visit rather than carried over.
	/// </summary>
	private void OnEnable()
	{

        indexBar.GetComponent<IndexBarController>().AwardScene();
		// The label below is filled from this stored record, while claims add to
		// GamePlayManager.instance.gameMoney. Until the first claim on this visit, the label shows
		// the saved Money value.
		jsonUser = new JSONObject(ObscuredPrefs.GetString("UserInfo"));
		txtTotalMoneyComponent = txtTotalMoney.GetComponent<Text>();

		// JSONObject's f is a float, so the balance is formatted as a float; for example, a stored
		// 1500 prints as 1500.
		txtTotalMoneyComponent.text = jsonUser["Money"].f.ToString();
		optionBar.GetComponent<OptionManager>().HideOptionBar();

		// Every button and mark is switched off first. CheckReward can then switch on just the one
		// that applies, and a slot whose condition is unmet ends with both hidden.
		for (int i = 0; i < btnReceive.Length; i++)
		{
			btnReceive[i].SetActive(false);
		}
		for (int i = 0; i < imgReceived.Length; i++)
		{
			imgReceived[i].SetActive(false);
		}
		// Must follow the two reset loops. Most of CheckReward's blocks activate only one of the
		// button and the mark, and rely on the other already being off.
		CheckReward();
        // During the tutorial (preference value 1), the parent ScrollRect is disabled so the panel
        // cannot be scrolled. The first-win and first-loss claims enable it again. Otherwise
        // scrolling is enabled and the tutorial finger is turned off.
        bool isTutorial = (ObscuredPrefs.GetInt("isTutorial") == 1);
        if (isTutorial)
        {
            TutorialController.instance.Tutorial_AwardScene();
            gameObject.transform.parent.gameObject.GetComponent<ScrollRect>().enabled = false;
        }
        else
        {
            TutorialController.instance.DisableFinger();
            gameObject.transform.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
        }
        // Because this is fetched last, the sound is only ready once the rest of OnEnable has run.
        audioClaim = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Handler for a slot's claim button; nameReward is the claimed-flag key that the slot uses in
	/// jsonRewarInfo. The analytics event and sound fire for any string, but only the 36 listed
	/// keys change money. The branches are split into separate if groups per category. The keys are
	/// all different, so at most one branch runs per call.
	/// </summary>
	public void GetReward(string nameReward)
	{
        // Every press is reported as a Button/Click event whose label ends with the key, whether
        // or not a branch matches it.
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Get Reward " + nameReward);

        // Played before the key is matched, so it sounds for any name passed in.
        if (GamePlayManager.instance.isOnSound)
        {
            audioClaim.Play();
        }        

        // Kill column, tier 1, which CheckReward unlocks at KillCount ≥ 100. Every branch follows
        // the same steps: start the count-up from the old total to the new one, add the amount to
        // gameMoney, set the claimed flag to true, copy the total into jsonUser, save, then update
        // the label and swap the slot's button for its mark. For example, gameMoney 1200 counts up
        // to 6200 here.
        if (nameReward.Equals("isGet100Enemy"))
		{
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 5000)));
			GamePlayManager.instance.gameMoney += 5000;
			// The flag is removed and then added back as true. On later visits CheckReward reads
			// this flag and shows the mark instead of the button.
			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet100Enemy");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet100Enemy", true);

			jsonUser.RemoveField("Money");
			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			// Called only after both the flag and the money have changed, so one save covers both.
			GamePlayManager.instance.SaveInfo();
			// The label gets the final total right after the count-up coroutine has been started
			// on the same object.
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[0].SetActive(false);
			// Slot 0 is column 0 in the first tier row, matching the indices CheckReward uses for
			// KillCount ≥ 100.
			imgReceived[0].SetActive(true);

		}
		else if (nameReward.Equals("isGet200Enemy"))
		{
			// Kill tier 2 (KillCount ≥ 200) pays 10000 into slot 9, which is column 0 plus 9. For
			// example, 3000 on hand counts up to 13000.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 10000)));
			GamePlayManager.instance.gameMoney += 10000;
			// Money is removed before the flag update and added back after it. The order differs
			// from the first branch, but the end state is the same.
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet200Enemy");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet200Enemy", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);
			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[9].SetActive(false);
			imgReceived[9].SetActive(true);
		}
		else if (nameReward.Equals("isGet500Enemy"))
		{
			// Kill tier 3 (KillCount ≥ 500) pays 15000 into slot 18.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 15000)));
			GamePlayManager.instance.gameMoney += 15000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet500Enemy");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet500Enemy", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);
			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[18].SetActive(false);
			imgReceived[18].SetActive(true);
		}
		else if (nameReward.Equals("isGet1000Enemy"))
		{
			// Kill tier 4 (KillCount ≥ 1000) pays 20000 into slot 27, the last tier of column 0.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 20000)));
			GamePlayManager.instance.gameMoney += 20000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet1000Enemy");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet1000Enemy", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[27].SetActive(false);
			imgReceived[27].SetActive(true);
		}

		// Loss column, tier 1 (LoseCount ≥ 1), paying 500 into slot 1. When the isTutorial
		// preference is 1, this claim also moves the tutorial on: it stores 15 under the separate
		// Tutorial key, calls Tutorial_BackToMap and enables the scrolling that OnEnable locked.
		if(nameReward.Equals("isGet1Lose"))
		{
            bool isTutorial = (ObscuredPrefs.GetInt("isTutorial") == 1);
            if (isTutorial)
            {
                ObscuredPrefs.SetInt("Tutorial", 15);
                TutorialController.instance.Tutorial_BackToMap();
                gameObject.transform.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
            }

            // For example, gameMoney 0 counts up to 500.
            StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 500)));
			GamePlayManager.instance.gameMoney += 500;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet1Lose");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet1Lose", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[1].SetActive(false);
			imgReceived[1].SetActive(true);
		}
		else if(nameReward.Equals("isGet10Lose"))
		{
			// Loss tier 2 (LoseCount ≥ 10) pays 1000 into slot 10.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 1000)));
			GamePlayManager.instance.gameMoney += 1000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet10Lose");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet10Lose", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[10].SetActive(false);
			imgReceived[10].SetActive(true);
		}
		else if(nameReward.Equals("isGet100Lose"))
		{
			// Loss tier 3 (LoseCount ≥ 100) pays 20000 into slot 19.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 20000)));
			GamePlayManager.instance.gameMoney += 20000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet100Lose");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet100Lose", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[19].SetActive(false);
			imgReceived[19].SetActive(true);
		}
		else if(nameReward.Equals("isGet500Lose"))
		{
			// Loss tier 4 (LoseCount ≥ 500) pays 50000 into slot 28. For example, 1000 on hand
			// counts up to 51000.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 50000)));
			GamePlayManager.instance.gameMoney += 50000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet500Lose");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet500Lose", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[28].SetActive(false);
			imgReceived[28].SetActive(true);
		}

		// Win column, tier 1 (WinCount ≥ 1), paying 500 into slot 2. It runs the same tutorial
		// step as the first-loss claim, so claiming either one during the tutorial unlocks
		// scrolling.
		if(nameReward.Equals("isGet1Win"))
		{
            bool isTutorial = (ObscuredPrefs.GetInt("isTutorial") == 1);
            if (isTutorial)
            {
                ObscuredPrefs.SetInt("Tutorial", 15);
                TutorialController.instance.Tutorial_BackToMap();
                gameObject.transform.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
            }

            StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 500)));
			GamePlayManager.instance.gameMoney += 500;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet1Win");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet1Win", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[2].SetActive(false);
			imgReceived[2].SetActive(true);
		}
		else if(nameReward.Equals("isGet10Win"))
		{
			// Win tier 2 (WinCount ≥ 10) pays 1000 into slot 11.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 1000)));
			GamePlayManager.instance.gameMoney += 1000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet10Win");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet10Win", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[11].SetActive(false);
			imgReceived[11].SetActive(true);
		}
		else if(nameReward.Equals("isGet100Win"))
		{
			// Win tier 3 (WinCount ≥ 100) pays 10000 into slot 20.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 10000)));
			GamePlayManager.instance.gameMoney += 10000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet100Win");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet100Win", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[20].SetActive(false);
			imgReceived[20].SetActive(true);
		}
		else if(nameReward.Equals("isGet500Win"))
		{
			// Win tier 4 (WinCount ≥ 500) pays 50000 into slot 29.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 50000)));
			GamePlayManager.instance.gameMoney += 50000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet500Win");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet500Win", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[29].SetActive(false);
			imgReceived[29].SetActive(true);
		}

		// Upgrade column, tier 1 (UpgradeCount ≥ 1), paying 500 into slot 3.
		if(nameReward.Equals("isGet1Upgrade"))
		{
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 500)));
			GamePlayManager.instance.gameMoney += 500;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet1Upgrade");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet1Upgrade", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[3].SetActive(false);
			imgReceived[3].SetActive(true);
		}
		else if(nameReward.Equals("isGet20Upgrade"))
		{
			// Upgrade tier 2 (UpgradeCount ≥ 20) pays 5000 into slot 12.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 5000)));
			GamePlayManager.instance.gameMoney += 5000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet20Upgrade");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet20Upgrade", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[12].SetActive(false);
			imgReceived[12].SetActive(true);
		}
		else if(nameReward.Equals("isGet100Upgrade"))
		{
			// Upgrade tier 3 (UpgradeCount ≥ 100) pays 20000 into slot 21.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 20000)));
			GamePlayManager.instance.gameMoney += 20000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet100Upgrade");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet100Upgrade", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[21].SetActive(false);
			imgReceived[21].SetActive(true);
		}
		else if(nameReward.Equals("isGet500Upgrade"))
		{
			// Upgrade tier 4 (UpgradeCount ≥ 500) pays 50000 into slot 30.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 50000)));
			GamePlayManager.instance.gameMoney += 50000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet500Upgrade");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet500Upgrade", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[30].SetActive(false);
			imgReceived[30].SetActive(true);
		}

		// Money column, tier 1. The payout comes from the literal in this branch, not from the
		// number inside the key: this key pays 1000, and CheckReward unlocks it at MoneyGot ≥
		// 10000.
		if(nameReward.Equals("isGet1000Money"))
		{
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 1000)));
			GamePlayManager.instance.gameMoney += 1000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet1000Money");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet1000Money", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[4].SetActive(false);
			imgReceived[4].SetActive(true);
		}
		else if(nameReward.Equals("isGet5000Money"))
		{
			// Pays 10000 into slot 13; CheckReward unlocks it at MoneyGot ≥ 50000.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 10000)));
			GamePlayManager.instance.gameMoney += 10000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet5000Money");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet5000Money", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[13].SetActive(false);
			imgReceived[13].SetActive(true);
		}
		else if(nameReward.Equals("isGet20000Money"))
		{
			// Pays 20000 into slot 22; CheckReward unlocks it at MoneyGot ≥ 100000.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 20000)));
			GamePlayManager.instance.gameMoney += 20000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet20000Money");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet20000Money", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[22].SetActive(false);
			imgReceived[22].SetActive(true);
		}
		else if(nameReward.Equals("isGet100000Money"))
		{
			// Pays 50000 into slot 31; CheckReward unlocks it at MoneyGot ≥ 500000. For example,
			// 12000 on hand counts up to 62000.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 50000)));
			GamePlayManager.instance.gameMoney += 50000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet100000Money");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet100000Money", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);
			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[31].SetActive(false);
			imgReceived[31].SetActive(true);
		}

		// Fast-win column, tier 1, paying 500 into slot 5. The comma inside the key is an ordinary
		// character, and the key must match the one in jsonRewarInfo exactly.
		if(nameReward.Equals("isGetWinIn2,5Minutes"))
		{
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 500)));
			GamePlayManager.instance.gameMoney += 500;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGetWinIn2,5Minutes");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGetWinIn2,5Minutes", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[5].SetActive(false);
			imgReceived[5].SetActive(true);
		}
		else if(nameReward.Equals("isGetWinIn2Minutes"))
		{
			// Pays 2000 into slot 14.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 2000)));
			GamePlayManager.instance.gameMoney += 2000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGetWinIn2Minutes");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGetWinIn2Minutes", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[14].SetActive(false);
			imgReceived[14].SetActive(true);
		}
		else if(nameReward.Equals("isGetWinIn1,5Minutes"))
		{
			// Pays 3000 into slot 23; the comma in the key is again part of the string.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 3000)));
			GamePlayManager.instance.gameMoney += 3000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGetWinIn1,5Minutes");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGetWinIn1,5Minutes", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[23].SetActive(false);
			imgReceived[23].SetActive(true);
		}
		else if(nameReward.Equals("isGetWinIn1Minutes"))
		{
			// Pays 5000 into slot 32, the last tier of the fast-win column.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 5000)));
			GamePlayManager.instance.gameMoney += 5000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGetWinIn1Minutes");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGetWinIn1Minutes", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[32].SetActive(false);
			imgReceived[32].SetActive(true);
		}
		// Starts the group for column 6, whose milestones are boolean flags. Pays 5000 into slot
		// 6.
		if(nameReward.Equals("isGetWinWithoutUseSkill"))
		{
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 5000)));
			GamePlayManager.instance.gameMoney += 5000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGetWinWithoutUseSkill");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGetWinWithoutUseSkill", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[6].SetActive(false);
			imgReceived[6].SetActive(true);
		}
		else if(nameReward.Equals("isGetWinWithoutSoldierDead"))
		{
			// Pays 5000 into slot 15.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 5000)));
			GamePlayManager.instance.gameMoney += 5000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGetWinWithoutSoldierDead");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGetWinWithoutSoldierDead", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[15].SetActive(false);
			imgReceived[15].SetActive(true);
		}
		else if(nameReward.Equals("isGetWinWithBloodLess100"))
		{
			// Pays 5000 into slot 24.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 5000)));
			GamePlayManager.instance.gameMoney += 5000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGetWinWithBloodLess100");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGetWinWithBloodLess100", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[24].SetActive(false);
			imgReceived[24].SetActive(true);
		}
		else if(nameReward.Equals("isGetWinWithoutLostBlood"))
		{
			// Pays 1000 into slot 33, the last tier of column 6.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 1000)));
			GamePlayManager.instance.gameMoney += 1000;
			jsonUser.RemoveField("Money");
			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGetWinWithoutLostBlood");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGetWinWithoutLostBlood", true);
			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);
			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[33].SetActive(false);
			imgReceived[33].SetActive(true);
		}

		// Login column, tier 1, paying 1000 into slot 7.
		if(nameReward.Equals("isGetLogin1Day"))
		{
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 1000)));
			GamePlayManager.instance.gameMoney += 1000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGetLogin1Day");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGetLogin1Day", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[7].SetActive(false);
			imgReceived[7].SetActive(true);
		}
		else if(nameReward.Equals("isGetLogin2Day"))
		{
			// Pays 5000 into slot 16.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 5000)));
			GamePlayManager.instance.gameMoney += 5000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGetLogin2Day");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGetLogin2Day", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[16].SetActive(false);
			imgReceived[16].SetActive(true);
		}
		else if(nameReward.Equals("isGetLogin10Day"))
		{
			// Pays 10000 into slot 25.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 10000)));
			GamePlayManager.instance.gameMoney += 10000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGetLogin10Day");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGetLogin10Day", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[25].SetActive(false);
			imgReceived[25].SetActive(true);
		}
		else if(nameReward.Equals("isGetLogin20Day"))
		{
			// Pays 20000 into slot 34, the last tier of the login column.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 20000)));
			GamePlayManager.instance.gameMoney += 20000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGetLogin20Day");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGetLogin20Day", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[34].SetActive(false);
			imgReceived[34].SetActive(true);
		}

		// Purchase column, the last of the nine, paying 20000 into slot 8. The $ in the following
		// keys is a plain character in the string.
		if(nameReward.Equals("isGet1Purchase"))
		{
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 20000)));
			GamePlayManager.instance.gameMoney += 20000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet1Purchase");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet1Purchase", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[8].SetActive(false);
			imgReceived[8].SetActive(true);
		}
		else if(nameReward.Equals("isGet2$Purchase"))
		{
			// Pays 25000 into slot 17.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 25000)));
			GamePlayManager.instance.gameMoney += 25000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet2$Purchase");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet2$Purchase", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[17].SetActive(false);
			imgReceived[17].SetActive(true);
		}
		else if(nameReward.Equals("isGet5$Purchase"))
		{
			// Pays 50000 into slot 26.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 50000)));
			GamePlayManager.instance.gameMoney += 50000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet5$Purchase");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet5$Purchase", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[26].SetActive(false);
			imgReceived[26].SetActive(true);
		}
		else if(nameReward.Equals("isGet10$Purchase"))
		{
			// Pays 100000 into slot 35, the highest index used. For example, 5000 on hand counts
			// up to 105000.
			StartCoroutine(GamePlayManager.instance.EffectCountToTarget(txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney + 100000)));
			GamePlayManager.instance.gameMoney += 100000;
			jsonUser.RemoveField("Money");

			GamePlayManager.instance.jsonRewarInfo.RemoveField("isGet10$Purchase");
			GamePlayManager.instance.jsonRewarInfo.AddField("isGet10$Purchase", true);

			jsonUser.AddField("Money", GamePlayManager.instance.gameMoney);

			GamePlayManager.instance.SaveInfo();
			txtTotalMoneyComponent.text = GamePlayManager.instance.gameMoney.ToString();
			btnReceive[35].SetActive(false);
			imgReceived[35].SetActive(true);
		}
	}

	/// <summary>
	/// Reveals each slot whose condition is met. Counters are compared with &gt;=, so a counter
	/// exactly at the threshold unlocks the slot; boolean milestones must be true. For an unlocked
	/// slot, the overlay is hidden and the claimed flag decides between showing the mark and
	/// showing the button. A slot whose condition fails stays as OnEnable left it, with both hidden
	/// and the overlay unchanged. Each tier is tested on its own, so KillCount 250 unlocks slots 0
	/// and 9 while 18 and 27 stay covered.
	/// </summary>
	private void CheckReward()
	{
		// The four kill blocks set all three objects explicitly, even though OnEnable has already
		// hidden the button and the mark.
		if(GamePlayManager.instance.jsonRewarInfo["KillCount"].f >= 100)
		{
			if(GamePlayManager.instance.jsonRewarInfo["isGet100Enemy"].b == true)
			{
				imgReceived[0].SetActive(true);
				btnReceive[0].SetActive(false);
				blacks[0].SetActive(false);
			}
			else
			{
				imgReceived[0].SetActive(false);
				btnReceive[0].SetActive(true);
				blacks[0].SetActive(false);
			}
		}

		// KillCount ≥ 200 unlocks slot 9.
		if(GamePlayManager.instance.jsonRewarInfo["KillCount"].f >= 200)
		{
			if(GamePlayManager.instance.jsonRewarInfo["isGet200Enemy"].b == true)
			{
				imgReceived[9].SetActive(true);
				btnReceive[9].SetActive(false);
				blacks[9].SetActive(false);
			}
			else
			{
				btnReceive[9].SetActive(true);
				imgReceived[9].SetActive(false);
				blacks[9].SetActive(false);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["KillCount"].f >= 500)
		{
			if(GamePlayManager.instance.jsonRewarInfo["isGet500Enemy"].b == true)
			{
				imgReceived[18].SetActive(true);
				btnReceive[18].SetActive(false);
				blacks[18].SetActive(false);
			}
			else
			{
				btnReceive[18].SetActive(true);
				imgReceived[18].SetActive(false);
				blacks[18].SetActive(false);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["KillCount"].f >= 1000)
		{
			if(GamePlayManager.instance.jsonRewarInfo["isGet1000Enemy"].b == true)
			{
				imgReceived[27].SetActive(true);
				btnReceive[27].SetActive(false);
				blacks[27].SetActive(false);
			}
			else
			{
				btnReceive[27].SetActive(true);
				imgReceived[27].SetActive(false);
				blacks[27].SetActive(false);
			}
		}

		// The loss column opens at a single loss, so LoseCount 1 already shows slot 1's button if
		// it is unclaimed.
		if(GamePlayManager.instance.jsonRewarInfo["LoseCount"].f >= 1)
		{
			if(GamePlayManager.instance.jsonRewarInfo["isGet1Lose"].b == true)
			{
				imgReceived[1].SetActive(true);
				btnReceive[1].SetActive(false);
				blacks[1].SetActive(false);
			}
			else
			{
				imgReceived[1].SetActive(false);
				btnReceive[1].SetActive(true);
				blacks[1].SetActive(false);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["LoseCount"].f >= 10)
		{
			if(GamePlayManager.instance.jsonRewarInfo["isGet10Lose"].b == true)
			{
				imgReceived[10].SetActive(true);
				btnReceive[10].SetActive(false);
				blacks[10].SetActive(false);
			}
			else
			{
				btnReceive[10].SetActive(true);
				imgReceived[10].SetActive(false);
				blacks[10].SetActive(false);
			}
		}

		// From this block onward, only one object is switched on and the other stays off from
		// OnEnable's reset. For example, a claimed flag shows imgReceived[19] while btnReceive[19]
		// stays hidden.
		if(GamePlayManager.instance.jsonRewarInfo["LoseCount"].f >= 100)
		{
			if(GamePlayManager.instance.jsonRewarInfo["isGet100Lose"].b == true)
			{
				imgReceived[19].SetActive(true);
				blacks[19].SetActive(false);
			}
			else
			{
				btnReceive[19].SetActive(true);
				blacks[19].SetActive(false);
			}
		}

		// The overlay is lifted before the flag is checked, because both outcomes need it off.
		if(GamePlayManager.instance.jsonRewarInfo["LoseCount"].f >= 500)
		{
			blacks[28].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet500Lose"].b == true)
			{
				imgReceived[28].SetActive(true);
			}
			else
			{
				btnReceive[28].SetActive(true);
			}
		}

		// Win column: WinCount thresholds 1, 10, 100 and 500 map to slots 2, 11, 20 and 29.
		if(GamePlayManager.instance.jsonRewarInfo["WinCount"].f >= 1)
		{
			blacks[2].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet1Win"].b == true)
			{
				imgReceived[2].SetActive(true);
			}
			else
			{
				btnReceive[2].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["WinCount"].f >= 10)
		{
			blacks[11].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet10Win"].b == true)
			{
				imgReceived[11].SetActive(true);
			}
			else
			{
				btnReceive[11].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["WinCount"].f >= 100)
		{
			blacks[20].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet100Win"].b == true)
			{
				imgReceived[20].SetActive(true);
			}
			else
			{
				btnReceive[20].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["WinCount"].f >= 500)
		{
			blacks[29].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet500Win"].b == true)
			{
				imgReceived[29].SetActive(true);
			}
			else
			{
				btnReceive[29].SetActive(true);
			}
		}

		// Upgrade column: UpgradeCount thresholds 1, 20, 100 and 500 map to slots 3, 12, 21 and
		// 30.
		if(GamePlayManager.instance.jsonRewarInfo["UpgradeCount"].f >= 1)
		{
			blacks[3].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet1Upgrade"].b == true)
			{
				imgReceived[3].SetActive(true);
			}
			else
			{
				btnReceive[3].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["UpgradeCount"].f >= 20)
		{
			blacks[12].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet20Upgrade"].b == true)
			{
				imgReceived[12].SetActive(true);
			}
			else
			{
				btnReceive[12].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["UpgradeCount"].f >= 100)
		{
			blacks[21].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet100Upgrade"].b == true)
			{
				imgReceived[21].SetActive(true);
			}
			else
			{
				btnReceive[21].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["UpgradeCount"].f >= 500)
		{
			blacks[30].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet500Upgrade"].b == true)
			{
				imgReceived[30].SetActive(true);
			}
			else
			{
				btnReceive[30].SetActive(true);
			}
		}

		// Money column: MoneyGot thresholds 10000, 50000, 100000 and 500000 map to slots 4, 13, 22
		// and 31. For example, MoneyGot 60000 unlocks only slots 4 and 13.
		if(GamePlayManager.instance.jsonRewarInfo["MoneyGot"].f >= 10000)
		{
			blacks[4].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet1000Money"].b == true)
			{
				imgReceived[4].SetActive(true);
			}
			else
			{
				btnReceive[4].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["MoneyGot"].f >= 50000)
		{
			blacks[13].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet5000Money"].b == true)
			{
				imgReceived[13].SetActive(true);
			}
			else
			{
				btnReceive[13].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["MoneyGot"].f >= 100000)
		{
			blacks[22].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet20000Money"].b == true)
			{
				imgReceived[22].SetActive(true);
			}
			else
			{
				btnReceive[22].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["MoneyGot"].f >= 500000)
		{
			blacks[31].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet100000Money"].b == true)
			{
				imgReceived[31].SetActive(true);
			}
			else
			{
				btnReceive[31].SetActive(true);
			}
		}

		// From column 5 onward, unlocking depends on boolean milestones rather than counters. The
		// slot opens only when the milestone's .b value is true.
		if(GamePlayManager.instance.jsonRewarInfo["WinIn2,5Minutes"].b == true)
		{
			blacks[5].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGetWinIn2,5Minutes"].b == true)
			{
				imgReceived[5].SetActive(true);
			}
			else
			{
				btnReceive[5].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["WinIn2Minutes"].b == true)
		{
			blacks[14].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGetWinIn2Minutes"].b == true)
			{
				imgReceived[14].SetActive(true);
			}
			else
			{
				btnReceive[14].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["WinIn1,5Minutes"].b == true)
		{
			blacks[23].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGetWinIn1,5Minutes"].b == true)
			{
				imgReceived[23].SetActive(true);
			}
			else
			{
				btnReceive[23].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["WinIn1Minutes"].b == true)
		{
			blacks[32].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGetWinIn1Minutes"].b == true)
			{
				imgReceived[32].SetActive(true);
			}
			else
			{
				btnReceive[32].SetActive(true);
			}
		}

		// Column 6 milestones map to slots 6, 15, 24 and 33.
		if (GamePlayManager.instance.jsonRewarInfo["WinWithoutUseSkill"].b == true)
		{
			blacks[6].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGetWinWithoutUseSkill"].b == true)
			{
				imgReceived[6].SetActive(true);
			}
			else
			{
				btnReceive[6].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["WinWithoutSoldierDead"].b == true)
		{
			blacks[15].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGetWinWithoutSoldierDead"].b == true)
			{
				imgReceived[15].SetActive(true);
			}
			else
			{
				btnReceive[15].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["WinWithBloodLess100"].b == true)
		{
			blacks[24].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGetWinWithBloodLess100"].b == true)
			{
				imgReceived[24].SetActive(true);
			}
			else
			{
				btnReceive[24].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["WinWithoutLostBlood"].b == true)
		{
			blacks[33].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGetWinWithoutLostBlood"].b == true)
			{
				imgReceived[33].SetActive(true);
			}
			else
			{
				btnReceive[33].SetActive(true);
			}
		}

		// Login column milestones map to slots 7, 16, 25 and 34.
		if(GamePlayManager.instance.jsonRewarInfo["Login1Day"].b == true)
		{
			blacks[7].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGetLogin1Day"].b == true)
			{
				imgReceived[7].SetActive(true);
			}
			else
			{
				btnReceive[7].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["Login2Day"].b == true)
		{
			blacks[16].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGetLogin2Day"].b == true)
			{
				imgReceived[16].SetActive(true);
			}
			else
			{
				btnReceive[16].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["Login10Day"].b == true)
		{
			blacks[25].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGetLogin10Day"].b == true)
			{
				imgReceived[25].SetActive(true);
			}
			else
			{
				btnReceive[25].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["Login20Day"].b == true)
		{
			blacks[34].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGetLogin20Day"].b == true)
			{
				imgReceived[34].SetActive(true);
			}
			else
			{
				btnReceive[34].SetActive(true);
			}
		}

		// Purchase column milestones map to slots 8, 17, 26 and 35. These milestone keys lack the
		// isGet prefix that their claimed flags carry.
		if(GamePlayManager.instance.jsonRewarInfo["1Purchase"].b == true)
		{
			blacks[8].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet1Purchase"].b == true)
			{
				imgReceived[8].SetActive(true);
			}
			else
			{
				btnReceive[8].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["2$Purchase"].b == true)
		{
			blacks[17].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet2$Purchase"].b == true)
			{
				imgReceived[17].SetActive(true);
			}
			else
			{
				btnReceive[17].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["5$Purchase"].b == true)
		{
			blacks[26].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet5$Purchase"].b == true)
			{
				imgReceived[26].SetActive(true);
			}
			else
			{
				btnReceive[26].SetActive(true);
			}
		}

		if(GamePlayManager.instance.jsonRewarInfo["10$Purchase"].b == true)
		{
			blacks[35].SetActive(false);
			if(GamePlayManager.instance.jsonRewarInfo["isGet10$Purchase"].b == true)
			{
				imgReceived[35].SetActive(true);
			}
			else
			{
				btnReceive[35].SetActive(true);
			}
		}
	}

}
