/*
 * Runs the start menu. A tap on empty screen space either moves on to the next screen, when a
 * saved profile exists under the "UserInfo" key in ObscuredPrefs, or brings up the registration
 * bar. Button handlers set isTouchButton so that their own taps do not also count as that screen
 * tap. CompleteRegisterUser checks the entered name, builds the whole starting profile as one JSON
 * object from the Create helpers and saves it. LoadSceneDelay then hides the menu and shows either
 * the map chooser or, on replay, the character-choice bars, switching banners on the way.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class RegisterController : MonoBehaviour {

	/// <summary>
	/// Prefab that LoadSceneDelay instantiates, but only when no object tagged GameManager is in
	/// the scene.
	/// </summary>
	public GameObject objectgameplaymanager;
	public InputField inputField;
	public Image avatarRing;
	public GameObject barOption;
	public GameObject objMapchoseScene;
	public GameObject objMenuScene;
	public GameObject effect;
	/// <summary>
	/// Every entry is activated when GamePlayManager reports a replay, instead of opening the
	/// option bar.
	/// </summary>
	public GameObject[] arrChoseCharacterBars;
	public GameObject bgInfo;
	public GameObject bgSetting;
	public GameObject bgBlack;
	/// <summary>
	/// Popup shown together with black_2 when the entered name is rejected; DisablePopupNoti closes
	/// both.
	/// </summary>
	public GameObject bgNoti;
	public GameObject black_2;

	/// <summary>
	/// True while a settings or info panel opened by a button is up, which stops the delayed
	/// screen-tap check from calling Registered. CancelBar clears it 0.3 seconds after closing.
	/// </summary>
	bool isTouchButton;
	/// <summary>
	/// Animator on this object. Its integer "status" is set to 1 when no profile exists and to 2
	/// when registration completes.
	/// </summary>
	Animator animMoveEffect;
	/// <summary>
	/// GameObject name of the chosen avatar image, saved as AvaName. It stays "Ava_1" unless
	/// choseAvatar runs.
	/// </summary>
	string strCurrentAvaName;

	/// <summary>
	/// Banner control: the menu banner is shown on wake and re-shown from Update, and it is hidden
	/// when LoadSceneDelay leaves the menu.
	/// </summary>
	[SerializeField]
	AdMobController ads;
	// Use this for initialization

	void Awake(){
		animMoveEffect = gameObject.GetComponent<Animator> ();
		// Default name put in the field; it passes HasSpecialCharacters, so the player can confirm
		// without typing.
		inputField.text = "I am King";
		strCurrentAvaName = "Ava_1";

		// When a GamePlayManager already exists and its isJustOpen is false, the tap step is
		// skipped and Registered runs right away.
		if (GamePlayManager.instance != null && GamePlayManager.instance.isJustOpen == false) {
			Registered ();
        }
        isTouchButton = false;
		ads.ShowBannerMenu ();
	}
	void Update(){
        if (Input.touchCount > 0)
        {
            // Only the first finger's Began phase counts, so a held or moving touch starts one
            // check, not one per frame.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // The 0.2 second wait gives a quick tap on a UI button time to reach its click
                // handler, which sets isTouchButton before DelayTouch checks it.
                StartCoroutine(DelayTouch());
            }
        }

		// Puts the menu banner back on any frame where OnShowBannerMenu returns true and
		// getTurnOff returns false.
		if (ads.OnShowBannerMenu () && !ads.getTurnOff ()) {
			ads.ShowBannerMenu();
		}
	}
	IEnumerator DeLayClick(){
		yield return new WaitForSeconds (0.2f);
		if (isTouchButton == false && objMenuScene.activeInHierarchy == true) {
			Registered ();
		}
	}
    IEnumerator DelayTouch()
    {
        yield return new WaitForSeconds(0.2f);
		// The menu must still be active, so taps after LoadSceneDelay has hidden it do nothing.
		if (isTouchButton == false && objMenuScene.activeInHierarchy == true) {
			Registered ();
		}
    }
	public void ClickButtonSetting(){
		AndroidGoogleAnalytics.Instance.SendEvent ("Button", "Click", "Setting");
		// Marks the tap as a button tap, so the pending DelayTouch check does not also call
		// Registered.
		isTouchButton = true;
		bgBlack.SetActive (true);
		bgSetting.SetActive (true);
	}
	public void ClickButtonInfo(){
		AndroidGoogleAnalytics.Instance.SendEvent ("Button", "Click", "Info");
		isTouchButton = true;
		bgBlack.SetActive (true);
		bgInfo.SetActive (true);
	}
	public void CancelBar(){
		AndroidGoogleAnalytics.Instance.SendEvent ("Button", "Click", "Cancel in InfoBar");
		// The flag clears only after 0.3 seconds. That is later than the 0.2 second DelayTouch
		// check started by this same tap, so closing the panel does not count as a screen tap.
		StartCoroutine (DelayCancelTouchButton ());
		bgBlack.SetActive (false);
	}
	IEnumerator DelayCancelTouchButton(){
		yield return new WaitForSeconds (0.3f);
		isTouchButton = false;
	}
	public void ChangeAnimationStateBarInfo(){
		bgInfo.GetComponent<Animator>().SetBool ("Down", false);
	}

	public void Registered(){
		// The saved profile is the only test for registration. With it, the effect plays and the
		// next screen loads after a second. Without it, the dark overlay and registration status
		// appear and TurnOffWhenShowBar is called.
		if (ObscuredPrefs.HasKey ("UserInfo")) {
			effect.SetActive (true);
			// Started by name, so renaming LoadSceneDelay means changing this string here and in
			// CompleteRegisterUser.
			StartCoroutine("LoadSceneDelay");
		} else {
			bgBlack.SetActive(true);
			animMoveEffect.SetInteger ("status", 1);
			ads.TurnOffWhenShowBar();
		}
	}
	public void choseAvatar(Image ava){
        AndroidGoogleAnalytics.Instance.SendEvent("Button", "Click", "Chose Avatar");
        // The ring moves to the tapped image's world position, so it follows whichever avatar
        // image the button passes in.
        avatarRing.rectTransform.position = ava.rectTransform.position;
		// The image's GameObject name is what gets saved, so renaming avatar objects changes the
		// stored AvaName values.
		strCurrentAvaName = ava.name;
	}
	void SetActiveThis(bool active){
		gameObject.SetActive (active);
	}
	public void CompleteRegisterUser(){
		AndroidGoogleAnalytics.Instance.SendEvent ("Button", "Click", "OK in RegisterBar");

		// Whitespace-only names are rejected here; for example "   " trims to empty and opens the
		// notice popup.
		if (string.IsNullOrEmpty(inputField.text.Trim())) {
			bgNoti.SetActive(true);
			black_2.SetActive (true);
			return;
		}
		else if(inputField.text == string.Empty || HasSpecialCharacters(inputField.text.Trim()) == true){
			bgNoti.SetActive(true);
			black_2.SetActive(true);
			return;
		}
		animMoveEffect.SetInteger ("status", 2);
		// Builds the full new-player profile. The key names here are the ones any later read of
		// "UserInfo" has to use.
		JSONObject userInfo = new JSONObject (JSONObject.Type.OBJECT);
		userInfo.AddField ("UserName", inputField.text.Trim());
		userInfo.AddField ("AvaName", strCurrentAvaName);
		userInfo.AddField ("MapsInfo", CreateNewMapsInfo ());
		userInfo.AddField ("CharacterInfo", CreateNewCharacterInfo ());
		userInfo.AddField ("EnemyInfo", CreateEnemyInfo());
		userInfo.AddField ("SkillInfo", CreateNewSkillsInfo ());
		userInfo.AddField ("BaseInfo", CreateNewBaseInfo ());
		userInfo.AddField ("RewardManager", CreatNewRewardManager());
		// The new player starts with 6000 money and 0 stars.
		userInfo.AddField ("Money", 6000);
		userInfo.AddField ("Star", 0);
		userInfo.AddField ("SlotInfo", CreateSlotsInfo ());

		// Once this key is written, Registered goes straight to the next screen from then on.
		ObscuredPrefs.SetString ("UserInfo", userInfo.ToString ());
		// Set only when absent, so a value saved earlier survives a new registration.
		if (ObscuredPrefs.HasKey ("RemoveAds") == false) {
			ObscuredPrefs.SetInt ("RemoveAds", 0);
		}
		bgBlack.SetActive (false);
		StartCoroutine ("LoadSceneDelay");
	}
	bool HasSpecialCharacters(string str){
		string allowedChars = "qwertyuiopasdfghjklzxcvbnm _";
		str = str.ToLower ();
		foreach(char c in str){
			if (allowedChars.Contains (c.ToString()) == false) {
				return true;
			}
		}
		return false;
	}
	public void DisablePopupNoti(){
		AndroidGoogleAnalytics.Instance.SendEvent ("Button", "Click", "OK in NotiPopup");
		bgNoti.GetComponent<Animator> ().SetBool ("Down", false);
		black_2.SetActive (false);
	}
	IEnumerator LoadSceneDelay(){
		yield return new WaitForSeconds (1);
		// The manager prefab is created only when nothing tagged GameManager exists, so a second
		// visit does not make a duplicate.
		if (GameObject.FindGameObjectWithTag ("GameManager") == null) {
			Instantiate (objectgameplaymanager);	
        }
        
        // GamePlayManager.instance is read right after, so it must be non-null by now or this
        // throws NullReferenceException.
        if (GamePlayManager.instance.isReplay == false)
        {
            barOption.SetActive(true);
            barOption.GetComponent<OptionManager>().EnableScene(objMapchoseScene);
			ads.ShowBannerMap ();
			ads.HideBannerMenu ();
        }
        else
        {
            for (int i = 0; i < arrChoseCharacterBars.Length; i++)
            {
                arrChoseCharacterBars[i].SetActive(true);
            }
        }
		// The menu is hidden in both branches, which also stops later DelayTouch checks from
		// calling Registered.
		objMenuScene.SetActive (false);
		ads.HideBannerMenu ();
        
	}
//-------------------Create New Info Function----------------- //

	JSONObject CreateEnemyInfo(){
		// Enemy stats, using the same argument order as CreateCharacter. These ten entries repeat
		// with identical values at the end of CreateNewCharacterInfo, so a change to one table
		// does not reach the other.
		JSONObject enemyInfo = new JSONObject (JSONObject.Type.OBJECT);
		/* Character(int dame, int hp, int speed, int speedDefault, int armor, int moneyToBuy, int moneyToUpgrade, int Point, string skill, bool isOwn, int time, int Gold)*/
		enemyInfo.AddField ("Skeleton", CreateCharacter (80, 300, 4, 3, 15, 5000, 500, 0, "Basic unit in the evil army", false, 2, 20));
		enemyInfo.AddField ("Armor Skeleton", CreateCharacter (100, 500, 4, 3, 30, 7000, 500, 0, "10% evade the enemy attack", false, 5, 30));
		enemyInfo.AddField ("Boomer", CreateCharacter (200, 300, 10, 5, 20, 3000, 500, 0, "Run very fast and blow up all the enemy he touch", false, 4, 40));
		// 070 and 050 are plain decimal 70 and 50, since C# has no octal literals.
		enemyInfo.AddField ("Tanker", CreateCharacter (70, 800, 6, 3, 070, 5000, 500, 0, "Big but very fast, has 20% evade the enemy’s attack", false, 7, 50));
		enemyInfo.AddField ("The Claw", CreateCharacter (200, 600, 10, 5, 40, 7000, 500, 0, "He is a life stealer, transfer 30% attack damage into hp", false, 8, 70));
		enemyInfo.AddField ("The Rock", CreateCharacter (200, 1000, 6, 3, 50, 10000, 500, 0, "30% his punch deal damage to all the enemies around", false, 10, 100));
		enemyInfo.AddField ("Red Murder", CreateCharacter (100, 700, 6, 3, 40, 10000, 500, 0, "He throw his axes to the enemies, deal damage 2 times", false, 10, 70));
		enemyInfo.AddField ("Devil canon", CreateCharacter (300, 500, 6, 3, 30, 10000, 500, 0, "When it kill an enemy, you receive 30 minerals", false, 10, 120));
		enemyInfo.AddField ("Death Ray", CreateCharacter (100, 300, 6, 3, 20, 15000, 500, 0, "The death ray launched from his eye burn everything on the way", false, 15, 100));
		enemyInfo.AddField ("Spliter", CreateCharacter (250, 300, 6, 3, 050, 10000, 500, 0, "With power of the hell, he can fight for 5s after dead", false, 7, 100));
		return enemyInfo;
	}

	JSONObject CreateNewCharacterInfo(){
		JSONObject characterInfo = new JSONObject (JSONObject.Type.OBJECT);
		/* Character(int dame, int hp, int speed, int speedDefault, int armor, int moneyToBuy, int moneyToUpgrade, int Point, string skill, bool isOwn, int time, int Gold)*/
  		characterInfo.AddField ("Farmer", CreateCharacter (30, 200, 6, 3, 10, 0, 500, 0, "They collect the mineral for you!", true, 2, 40));
		characterInfo.AddField ("SwordMan", CreateCharacter (100, 400, 6, 3, 20, 0, 500, 0, "The basic unit in army", true, 3, 30));
		characterInfo.AddField ("Spearman", CreateCharacter (130, 500, 6, 3, 20, 3000, 500, 0, "He has 10% deal double damage", false, 3, 40));
		characterInfo.AddField ("Shielder", CreateCharacter (50, 1000, 4, 2, 70, 5000, 500, 0, "His shield have 10% stun the enemies for 2s", false, 5, 50));
		characterInfo.AddField ("Gunner", CreateCharacter (100, 300, 4, 2, 20, 7000, 500, 0, "Each shoot decrease the enemy’s speed 25% for 2s", false, 5, 50));
		characterInfo.AddField ("Knight", CreateCharacter (150, 600, 6, 3, 40, 8000, 500, 0, "30% evade the enemy attack.", false, 7, 70));
		characterInfo.AddField ("Thunder", CreateCharacter (200, 700, 6, 3, 20, 10000, 500, 0, "You receive 10 mana when it kills an enemy", false, 10, 100));
		characterInfo.AddField ("Mage", CreateCharacter (150, 300, 6, 3, 10, 10000, 500, 0, "His power deal false damage ignore the enemy’s armor", false, 6, 70));
		characterInfo.AddField ("Medic", CreateCharacter (80, 250, 6, 3, 10, 5000, 500, 0, "Restore hp to nearby ally equal to her atk", false, 3, 30));
		characterInfo.AddField ("Assasin", CreateCharacter (300, 300, 8, 8, 20, 10000, 500, 0, "Invisible with the enemy until he deal damage", false, 6, 70));
		characterInfo.AddField ("Mighty Knight", CreateCharacter (300, 1200, 6, 3, 30, 15000, 500, 0, "His powerful spear has 25% finish an enemy", false, 10, 150));

		characterInfo.AddField ("Skeleton", CreateCharacter (80, 300, 4, 3, 15, 5000, 500, 0, "Basic unit in the evil army", false, 2, 20));
		characterInfo.AddField ("Armor Skeleton", CreateCharacter (100, 500, 4, 3, 30, 7000, 500, 0, "10% evade the enemy attack", false, 5, 30));
		characterInfo.AddField ("Boomer", CreateCharacter (200, 300, 10, 5, 20, 3000, 500, 0, "Run very fast and blow up all the enemy he touch", false, 4, 40));
		characterInfo.AddField ("Tanker", CreateCharacter (70, 800, 6, 3, 070, 5000, 500, 0, "Big but very fast, has 20% evade the enemy’s attack", false, 7, 50));
		characterInfo.AddField ("The Claw", CreateCharacter (200, 600, 10, 5, 40, 7000, 500, 0, "He is a life stealer, transfer 30% attack damage into hp", false, 8, 70));
		characterInfo.AddField ("The Rock", CreateCharacter (200, 1000, 6, 3, 50, 10000, 500, 0, "30% his punch deal damage to all the enemies around", false, 10, 100));
		characterInfo.AddField ("Red Murder", CreateCharacter (100, 700, 6, 3, 40, 10000, 500, 0, "He throw his axes to the enemies, deal damage 2 times", false, 10, 70));
		characterInfo.AddField ("Devil canon", CreateCharacter (300, 500, 6, 3, 30, 10000, 500, 0, "When it kill an enemy, you receive 30 minerals", false, 10, 120));
		characterInfo.AddField ("Death Ray", CreateCharacter (100, 300, 6, 3, 20, 15000, 500, 0, "The death ray launched from his eye burn everything on the way", false, 15, 100));
		characterInfo.AddField ("Spliter", CreateCharacter (250, 300, 6, 3, 050, 10000, 500, 0, "With power of the hell, he can fight for 5s after dead", false, 7, 100));
		return characterInfo;
	}
	/// <summary>
	/// Stores each argument under a fixed key. For example, Skeleton gives Dame 80, HP 300, Speed
	/// 4, SpeedDefault 3, Armor 15, MoneyToBuy 5000, MoneyToUpgrade 500, Point 0, Own false, Time 2
	/// and Gold 20. The arguments are positional ints, so swapped values still compile.
	/// </summary>
	JSONObject CreateCharacter(int dame, int hp, int speed, int speedDefault, int armor, int moneyToBuy, int moneyToUpgrade, int Point, string skill, bool isOwn, int time, int Gold){
		JSONObject character = new JSONObject ();
		character.AddField ("Dame", dame);
		character.AddField ("HP", hp);
		character.AddField ("Speed", speed);
		character.AddField ("SpeedDefault", speedDefault);
		character.AddField ("Armor", armor);
		character.AddField ("MoneyToBuy", moneyToBuy);
		character.AddField ("MoneyToUpgrade", moneyToUpgrade);
		character.AddField ("Point", Point);
		character.AddField ("Skill", skill);
		character.AddField ("Own", isOwn);
		character.AddField ("Time", time);
		character.AddField ("Gold", Gold);

		return character;
	}
	JSONObject CreateNewSkillsInfo(){
		JSONObject skillsInfo = new JSONObject (JSONObject.Type.OBJECT);
		// Only Skill_1 starts at level 1; the others start at 0.
		skillsInfo.AddField ("Skill_1", CreateSkill("Thunder", 1, 200, "Summon the thunder from the sky to destroy the enemies.", 5, 80, 30));
		skillsInfo.AddField ("Skill_2", CreateSkill("Zyra", 0, 100, "Summon the vines, attack and stun the enemies for 4s.", 3, 50, 30));
		skillsInfo.AddField ("Skill_3", CreateSkill("Heal", 0, 400, "Use the holy power to heal your army, restore 300,400,500 hp.", 5, 70, 30));
		skillsInfo.AddField ("Skill_4", CreateSkill("Hypnosis", 0, 500, "Hypnotize the enemies, make them fight for you.", 10, 100, 30));
		skillsInfo.AddField ("Skill_5", CreateSkill("Varus", 0, 600, "Release an arrow that deal damage to all enemies on lane.", 5, 150, 30));

		return skillsInfo;
	}
	/// <summary>
	/// Every number is a float, so int literals from callers are widened. StarToUpgrade is saved
	/// under the key "Star".
	/// </summary>
	JSONObject CreateSkill(string Name, float level, float Dame, string strInfo, float StarToUpgrade, float pkUse, float time){
		JSONObject skill = new JSONObject ();
		skill.AddField ("Name", Name);
		skill.AddField ("Level", level);
		skill.AddField ("Dame", Dame);
		skill.AddField ("Info", strInfo);
		skill.AddField ("Star", StarToUpgrade);
		skill.AddField ("PKUse", pkUse);
		skill.AddField ("Time", time);

		return skill;
	}
	JSONObject CreateNewBaseInfo(){
		JSONObject baseInfo = new JSONObject ();
		baseInfo.AddField ("HP", 2000);
		baseInfo.AddField ("PK", 200);
		baseInfo.AddField ("Limit", 15);
		baseInfo.AddField ("MoneyToUpgradeHP", 10000);
		baseInfo.AddField ("MoneyToUpgradePK", 10000);
		baseInfo.AddField ("MoneyToUpgradeLimit", 10000);
		return baseInfo;
	}
	JSONObject CreateNewMapsInfo(){
		JSONObject mapsInfo = new JSONObject (JSONObject.Type.OBJECT);
		// Thirty maps, each starting with 0 stars. Rewards rise in groups of five: 1000 for maps
		// 1–5, then 2000, 3000, 4000 and 5000, and 8000 for maps 26–30.
		mapsInfo.AddField ("Map_1", CreateMapInfo (0, new int[6]{11, 12, -1, -1, -1 ,-1}, 1000));
		mapsInfo.AddField ("Map_2", CreateMapInfo (0, new int[6]{11, 12, 14, -1, -1 ,-1}, 1000));
		mapsInfo.AddField ("Map_3", CreateMapInfo (0, new int[6]{11, 12, 13, 14, -1 ,-1}, 1000));
		mapsInfo.AddField ("Map_4", CreateMapInfo (0, new int[6]{11, 12, 13, 14, -1 ,-1}, 1000));
		mapsInfo.AddField ("Map_5", CreateMapInfo (0, new int[6]{11, 12, 13, 14, -1 ,-1}, 1000));

		mapsInfo.AddField ("Map_6", CreateMapInfo (0, new int[6]{12, 13, 14, 15, -1 ,-1}, 2000));
		mapsInfo.AddField ("Map_7", CreateMapInfo (0, new int[6]{11, 12, 13, 14, 15 , -1}, 2000));
		mapsInfo.AddField ("Map_8", CreateMapInfo (0, new int[6]{12, 13, 14, 15, -1 ,-1}, 2000));
		mapsInfo.AddField ("Map_9", CreateMapInfo (0, new int[6]{11, 12, 13, 14, 16 ,-1}, 2000));
		mapsInfo.AddField ("Map_10", CreateMapInfo (0, new int[6]{12, 13, 14, 15, 16 ,-1}, 2000));

		mapsInfo.AddField ("Map_11", CreateMapInfo (0, new int[6]{11, 12, 13, 14, 15, 16}, 3000));
		mapsInfo.AddField ("Map_12", CreateMapInfo (0, new int[6]{12, 13, 14, 15, 16, 17}, 3000));
		mapsInfo.AddField ("Map_13", CreateMapInfo (0, new int[6]{11, 12, 13, 14, 15, 17}, 3000));
		mapsInfo.AddField ("Map_14", CreateMapInfo (0, new int[6]{12, 13, 14, 15, 16, 17}, 3000));
		mapsInfo.AddField ("Map_15", CreateMapInfo (0, new int[6]{11, 12, 13, 14, 18, -1}, 3000));

		mapsInfo.AddField ("Map_16", CreateMapInfo (0, new int[6]{12, 14, 15, 16, 17, 18}, 4000));
		mapsInfo.AddField ("Map_17", CreateMapInfo (0, new int[6]{11, 12, 16, 17, 18, 19}, 4000));
		mapsInfo.AddField ("Map_18", CreateMapInfo (0, new int[6]{11, 12, 14, 16, 17, 18}, 4000));
		mapsInfo.AddField ("Map_19", CreateMapInfo (0, new int[6]{11, 16, 17, 18, 19, 20}, 4000));
		mapsInfo.AddField ("Map_20", CreateMapInfo (0, new int[6]{12, 15, 16, 18, 19, 20}, 4000));

		mapsInfo.AddField ("Map_21", CreateMapInfo (0, new int[6]{14, 15, 16, 18, 19, 20}, 5000));
		mapsInfo.AddField ("Map_22", CreateMapInfo (0, new int[6]{14, 15, 16, 18, 19, 20}, 5000));
		mapsInfo.AddField ("Map_23", CreateMapInfo (0, new int[6]{12, 13, 15, 16, 19, 20}, 5000));
		mapsInfo.AddField ("Map_24", CreateMapInfo (0, new int[6]{12, 13, 14, 18, 19, 20}, 5000));
		mapsInfo.AddField ("Map_25", CreateMapInfo (0, new int[6]{11, 12, 16, 17, 19, 20}, 5000));

		mapsInfo.AddField ("Map_26", CreateMapInfo (0, new int[6]{13, -1, -1, -1, -1, -1}, 8000));
		mapsInfo.AddField ("Map_27", CreateMapInfo (0, new int[6]{14, -1, -1, -1, -1, -1}, 8000));
		mapsInfo.AddField ("Map_28", CreateMapInfo (0, new int[6]{16, -1, -1 ,-1, -1 ,-1}, 8000));
		mapsInfo.AddField ("Map_29", CreateMapInfo (0, new int[6]{17, -1, -1 ,-1, -1 ,-1}, 8000));
		mapsInfo.AddField ("Map_30", CreateMapInfo (0, new int[6]{13, 16, 17, 18, 19 ,-1}, 8000));

		// CurrentMap starts at 1.
		mapsInfo.AddField ("CurrentMap", 1);
		return mapsInfo;
	}
	JSONObject CreateMapInfo(int stars, int[] slots, int reward){
		JSONObject mapInfo = new JSONObject ();
		JSONObject Slots = new JSONObject (JSONObject.Type.ARRAY);
		mapInfo.AddField ("Star", stars);	
		mapInfo.AddField ("Slot", Slots);
		mapInfo.AddField ("Reward", reward);
		// Exactly six entries are copied, so each slots array needs at least six. A shorter one
		// throws IndexOutOfRangeException, and any extra entries are dropped.
		for(int j=0; j<6; j++){
			Slots.Add (slots [j]);
		}
		return mapInfo;
	}
	JSONObject CreatNewRewardManager(){
		JSONObject rewardManager = new JSONObject ();
		// Counters start at 0 and every flag at false. Some keys contain commas and dollar signs,
		// so readers must match them character for character.
		rewardManager.AddField ("KillCount", 0);
		rewardManager.AddField ("LoseCount", 0);
		rewardManager.AddField ("WinCount", 0);
		rewardManager.AddField ("UpgradeCount", 0);
		rewardManager.AddField ("MoneyGot", 0);
		rewardManager.AddField ("WinIn2,5Minutes", false);
		rewardManager.AddField ("WinIn2Minutes", false);
		rewardManager.AddField ("WinIn1,5Minutes", false);
		rewardManager.AddField ("WinIn1Minutes", false);
		rewardManager.AddField ("WinWithoutUseSkill", false);
		rewardManager.AddField ("WinWithoutSoldierDead", false);
		rewardManager.AddField ("WinWithBloodLess100", false);
		rewardManager.AddField ("WinWithoutLostBlood", false);
		rewardManager.AddField ("Login1Day", false);
		rewardManager.AddField ("Login2Day", false);
		rewardManager.AddField ("Login10Day", false);
		rewardManager.AddField ("Login20Day", false);
		rewardManager.AddField ("1Purchase", false);
		rewardManager.AddField ("2$Purchase", false);
		rewardManager.AddField ("5$Purchase", false);
		rewardManager.AddField ("10$Purchase", false);

		rewardManager.AddField ("isGet100Enemy", false);
		rewardManager.AddField ("isGet200Enemy", false);
		rewardManager.AddField ("isGet500Enemy", false);
		rewardManager.AddField ("isGet1000Enemy", false);
		rewardManager.AddField ("isGet1Lose", false);
		rewardManager.AddField ("isGet10Lose", false);
		rewardManager.AddField ("isGet100Lose", false);
		rewardManager.AddField ("isGet500Lose", false);
		rewardManager.AddField ("isGet1Win", false);
		rewardManager.AddField ("isGet10Win", false);
		rewardManager.AddField ("isGet100Win", false);
		rewardManager.AddField ("isGet500Win", false);
		rewardManager.AddField ("isGet1Upgrade", false);
		rewardManager.AddField ("isGet20Upgrade", false);
		rewardManager.AddField ("isGet100Upgrade", false);
		rewardManager.AddField ("isGet500Upgrade", false);
		rewardManager.AddField ("isGet1000Money", false);
		rewardManager.AddField ("isGet5000Money", false);
		rewardManager.AddField ("isGet20000Money", false);
		rewardManager.AddField ("isGet100000Money", false);

		rewardManager.AddField ("isGetWinIn2,5Minutes", false);
		rewardManager.AddField ("isGetWinIn2Minutes", false);
		rewardManager.AddField ("isGetWinIn1,5Minutes", false);
		rewardManager.AddField ("isGetWinIn1Minutes", false);
		rewardManager.AddField ("isGetWinWithoutUseSkill", false);
		rewardManager.AddField ("isGetWinWithoutSoldierDead", false);
		rewardManager.AddField ("isGetWinWithBloodLess100", false);
		rewardManager.AddField ("isGetWinWithoutLostBlood", false);
		rewardManager.AddField ("isGetLogin1Day", false);
		rewardManager.AddField ("isGetLogin2Day", false);
		rewardManager.AddField ("isGetLogin10Day", false);
		rewardManager.AddField ("isGetLogin20Day", false);
		rewardManager.AddField ("isGet1Purchase", false);
		rewardManager.AddField ("isGet2$Purchase", false);
		rewardManager.AddField ("isGet5$Purchase", false);
		rewardManager.AddField ("isGet10$Purchase", false);

		return rewardManager;
	}
	JSONObject CreateSlotsInfo(){
			JSONObject slotsInfo = new JSONObject ();
			// Nine slots, of which Slot_1, Slot_2 and Slot_7 start owned. Each SoldierNumber
			// starts at -1, and the third argument is saved as MoneyToUnlock.
			slotsInfo.AddField ("Slot_1", CreateSlotInfo (true, -1, 1000));
			slotsInfo.AddField ("Slot_2", CreateSlotInfo (true, -1, 2000));
			slotsInfo.AddField ("Slot_3", CreateSlotInfo (false, -1, 3000));
			slotsInfo.AddField ("Slot_4", CreateSlotInfo (false, -1, 15000));
			slotsInfo.AddField ("Slot_5", CreateSlotInfo (false, -1, 50000));
			slotsInfo.AddField ("Slot_6", CreateSlotInfo (false, -1, 100000));
			slotsInfo.AddField ("Slot_7", CreateSlotInfo (true, -1, 4000));
			slotsInfo.AddField ("Slot_8", CreateSlotInfo (false, -1, 10000));
			slotsInfo.AddField ("Slot_9", CreateSlotInfo (false, -1, 50000));

			return slotsInfo;

	}
	JSONObject CreateSlotInfo(bool own, int champNumber, int Money){
		JSONObject slotInfo = new JSONObject ();
		slotInfo.AddField ("Own", own);
		slotInfo.AddField ("SoldierNumber", champNumber);
		slotInfo.AddField ("MoneyToUnlock", Money);
		return slotInfo;
	}
	JSONObject CreateSettingInfo(){
		// Default settings with Music, Sound and Vibration all true, matching SoundController's
		// own CreateSettingInfo.
		JSONObject settingInfo = new JSONObject ();
		settingInfo.AddField ("Music", true);
		settingInfo.AddField ("Sound", true);
		settingInfo.AddField ("Vibration", true);
		return settingInfo;
	}
}
