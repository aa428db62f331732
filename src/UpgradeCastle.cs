/*
 * Shows the castle's current HP, PK and limit values, their next values and upgrade costs, and
 * handles buying each upgrade. OnEnable calls ShowInfoCastle, which parses the saved "UserInfo"
 * record into jsonUser and its "BaseInfo" child jsonCastle and fills the texts. The upgrade
 * methods need those two objects set first. Each upgrade checks GamePlayManager's money against
 * the cost. If there is enough, it raises the stat, deducts the money, raises the cost, writes the
 * changed fields back and saves, and UpdateMoneyAndStar reloads the saved record into
 * GamePlayManager and the header. Otherwise BuyGoldBar opens a purchase panel showing the
 * shortfall.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UpgradeCastle : MonoBehaviour
{
		#region Public variables
		public GameObject txtCurHP;
		public GameObject txtNextHP;
		public GameObject txtMoneyHP;
		public GameObject txtCurPK;
		public GameObject txtNextPK;
		public GameObject txtMoneyPK;
		public GameObject txtCurLimit;
		public GameObject txtNextLimit;
		public GameObject txtMoneyLimit;
		public GameObject btnHumanLimit;
		public GameObject iconNextLimit;
		public GameObject iconMoneyLimit;
		public GameObject indexBar;
		public GameObject txtUserName;
		public GameObject iconUser;
		public Sprite[] icons;
		//header
		public GameObject txtMoney;
		public GameObject txtStar;

		//Total money
		public GameObject txtTotalMoney;
		public GameObject upgradeParticle;


		//Gold bar
		public GameObject txtMoneyNeedToBuy;
		public GameObject BGBuyGold;
		public GameObject bgBlackBuyGold;
		#endregion

		#region Private variables
		/// <summary>
		/// jsonCastle is the "BaseInfo" object taken from jsonUser; both are only assigned in
		/// ShowInfoCastle, so an upgrade before OnEnable would hit null.
		/// </summary>
		JSONObject jsonUser;
		JSONObject jsonCastle;

		AudioSource audioUpgrade;

		/// <summary>
		/// Working copies of the stats and their costs; upgrades change these and then write them
		/// back into jsonCastle.
		/// </summary>
		float fHP;
		float fPK;
		float fLimit;
		float fMoneyHP;
		float fMoneyPK;
		float fMoneyLimit;
		#endregion

		void Awake ()
		{
				audioUpgrade = GetComponent<AudioSource> ();

		}

		void OnEnable ()
		{

				// Starts hidden so that an upgrade's off-then-on toggle plays it fresh.
				upgradeParticle.SetActive (false);
				ShowInfoCastle ();
				indexBar.GetComponent<IndexBarController> ().BaseScene ();

		}

		void ShowInfoCastle ()
		{
		
				// The whole record is parsed again on every enable, so the panel shows what the
				// last upgrade saved.
				jsonUser = new JSONObject (ObscuredPrefs.GetString ("UserInfo"), false);
				jsonCastle = jsonUser ["BaseInfo"];
				txtUserName.GetComponent<Text> ().text = jsonUser ["UserName"].str;
				// Any avatar name other than "Ava_1" or "Ava_2" falls through to icons[2], so
				// icons needs at least three sprites.
				if (jsonUser ["AvaName"].str == "Ava_1") {
						iconUser.GetComponent<Image> ().sprite = icons [0];
				} else if (jsonUser ["AvaName"].str == "Ava_2") {
						iconUser.GetComponent<Image> ().sprite = icons [1];
				} else {
						iconUser.GetComponent<Image> ().sprite = icons [2];

				}



				fHP = jsonCastle ["HP"].f;
				fPK = jsonCastle ["PK"].f;
				fLimit = jsonCastle ["Limit"].f;

				fMoneyHP = jsonCastle ["MoneyToUpgradeHP"].f;		
				fMoneyPK = jsonCastle ["MoneyToUpgradePK"].f;
				fMoneyLimit = jsonCastle ["MoneyToUpgradeLimit"].f;

				txtCurHP.GetComponent<Text> ().text = fHP.ToString ();
				txtNextHP.GetComponent<Text> ().text = PlusCastleHP ().ToString ();
				txtMoneyHP.GetComponent<Text> ().text = fMoneyHP.ToString ();

				txtCurPK.GetComponent<Text> ().text = fPK.ToString ();
				txtNextPK.GetComponent<Text> ().text = PlusCastlePK ().ToString ();
				txtMoneyPK.GetComponent<Text> ().text = fMoneyPK.ToString ();

				txtCurLimit.GetComponent<Text> ().text = fLimit.ToString ();
				txtNextLimit.GetComponent<Text> ().text = PlusCastleLimit ().ToString ();
				txtMoneyLimit.GetComponent<Text> ().text = fMoneyLimit.ToString ();
		


		}
		//plus castle lvl

		float PlusCastleHP ()
		{
				// Preview of the next level: HP 2000 shows 2500 here, PK 100 shows 150, limit 10
				// shows 15.
				float fNextHP = fHP + 500;
				return fNextHP;
		}

		float PlusCastlePK ()
		{
				float fNextPK = fPK + 50;
				return fNextPK;
		}

		float PlusCastleLimit ()
		{
				float fNextLimit = fLimit + 5;
				return fNextLimit;
		}

		//Upgrade castle
		public void UpgradeCastleHP ()
		{
				AndroidGoogleAnalytics.Instance.SendEvent ("Button", "Click", "Upgrade Base'HP");
				// Equal money and cost still passes: money 10000 with cost 10000 gives 0 >= 0.
				if (GamePlayManager.instance.gameMoney - fMoneyHP >= 0) {
						if (GamePlayManager.instance.isOnSound) {
								audioUpgrade.Play ();
						}
						upgradeParticle.SetActive (false);
						// Turning it off first restarts the effect even if a previous upgrade left
						// it active.
						upgradeParticle.SetActive (true);
						fHP = PlusCastleHP ();
						// The counter animation is started with the money before and after the
						// cost, computed before the deduction on the next line.
						StartCoroutine (GamePlayManager.instance.EffectCountToTarget (txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney - fMoneyHP)));
						GamePlayManager.instance.gameMoney -= fMoneyHP;
						// Cost rises linearly after each purchase, e.g. 10000, then 20000, then
						// 30000.
						fMoneyHP += 10000;
						txtCurHP.GetComponent<Text> ().text = fHP.ToString ();
						txtNextHP.GetComponent<Text> ().text = PlusCastleHP ().ToString ();
						txtMoneyHP.GetComponent<Text> ().text = fMoneyHP.ToString ();

						//Update To Localdatabase
						jsonCastle.RemoveField ("HP");
						// Each key is removed before AddField so the saved record keeps one entry
						// per field.
						jsonCastle.RemoveField ("MoneyToUpgradeHP");


						jsonCastle.AddField ("HP", fHP);
						jsonCastle.AddField ("MoneyToUpgradeHP", fMoneyHP);
				
						// Money and the whole BaseInfo object are replaced in jsonUser before the
						// record is serialized.
						jsonUser.RemoveField ("Money");

						jsonUser.AddField ("Money", GamePlayManager.instance.gameMoney);
						jsonUser.RemoveField ("BaseInfo");
						jsonUser.AddField ("BaseInfo", jsonCastle);
				
						// The save must happen before UpdateMoneyAndStar, which reads this string
						// back.
						ObscuredPrefs.SetString ("UserInfo", jsonUser.ToString ());

						UpdateMoneyAndStar ();
				} else {
						
						BuyGoldBar (fMoneyHP);

				}
		}

		//Update money and star in header after buy something
		void UpdateMoneyAndStar ()
		{
				// Rebuilds the manager's jsonUser from the saved string, then takes money and
				// stars from it, so the header and gameMoney match what was just stored.
				GamePlayManager.instance.jsonUser = new JSONObject (ObscuredPrefs.GetString ("UserInfo"), false);
				txtMoney.GetComponent<Text> ().text = GamePlayManager.instance.jsonUser ["Money"].f.ToString ();
				txtStar.GetComponent<Text> ().text = GamePlayManager.instance.jsonUser ["Star"].f.ToString ();
				GamePlayManager.instance.gameMoney = GamePlayManager.instance.jsonUser ["Money"].f;
				GamePlayManager.instance.fStars = GamePlayManager.instance.jsonUser ["Star"].f;
		}

		public void UpgradeCastlePK ()
		{

				AndroidGoogleAnalytics.Instance.SendEvent ("Button", "Click", "Upgrade Base'PK");

				// Same flow as the HP upgrade, with a step of 50 and its own cost field.
				if (GamePlayManager.instance.gameMoney - fMoneyPK >= 0) {
						if (GamePlayManager.instance.isOnSound) {
								audioUpgrade.Play ();
						}

						upgradeParticle.SetActive (false);
						upgradeParticle.SetActive (true);
						fPK = PlusCastlePK ();
						StartCoroutine (GamePlayManager.instance.EffectCountToTarget (txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney - fMoneyPK)));
						GamePlayManager.instance.gameMoney -= fMoneyPK;
						fMoneyPK += 10000;
						txtCurPK.GetComponent<Text> ().text = fPK.ToString ();
						txtNextPK.GetComponent<Text> ().text = PlusCastlePK ().ToString ();
						txtMoneyPK.GetComponent<Text> ().text = fMoneyPK.ToString ();



						//Update To Localdatabase
						jsonCastle.RemoveField ("PK");
						jsonCastle.RemoveField ("MoneyToUpgradePK");
				
						jsonCastle.AddField ("PK", fPK);
						jsonCastle.AddField ("MoneyToUpgradePK", fMoneyPK);
				
						jsonUser.RemoveField ("Money");
			
						jsonUser.AddField ("Money", GamePlayManager.instance.gameMoney);
						jsonUser.RemoveField ("BaseInfo");
						jsonUser.AddField ("BaseInfo", jsonCastle);
				
						ObscuredPrefs.SetString ("UserInfo", jsonUser.ToString ());
						UpdateMoneyAndStar ();


				} else {
						
						BuyGoldBar (fMoneyPK);
				}
		}

		public void UpgradeCastleHumanLimit ()
		{
				AndroidGoogleAnalytics.Instance.SendEvent ("Button", "Click", "Upgrade Base'Humanlimit");
				if (GamePlayManager.instance.gameMoney - fMoneyLimit >= 0) {
						if (GamePlayManager.instance.isOnSound) {
								audioUpgrade.Play ();
						}
						upgradeParticle.SetActive (false);
						upgradeParticle.SetActive (true);
						fLimit = PlusCastleLimit ();
						// Only the limit upgrade also pushes its new value to GamePlayManager
						// right away, through fMaxLimit.
						GamePlayManager.instance.fMaxLimit = fLimit;
						StartCoroutine (GamePlayManager.instance.EffectCountToTarget (txtTotalMoney, (int)GamePlayManager.instance.gameMoney, (int)(GamePlayManager.instance.gameMoney - fMoneyLimit)));
						GamePlayManager.instance.gameMoney -= fMoneyLimit;
						// Limit cost grows by the same 10000 per purchase as HP and PK.
						fMoneyLimit += 10000;
						txtCurLimit.GetComponent<Text> ().text = fLimit.ToString ();
						txtNextLimit.GetComponent<Text> ().text = PlusCastleLimit ().ToString ();
						txtMoneyLimit.GetComponent<Text> ().text = fMoneyLimit.ToString ();
						
						//Update To Localdatabase
						jsonCastle.RemoveField ("Limit");
						jsonCastle.RemoveField ("MoneyToUpgradeLimit");

						jsonCastle.AddField ("Limit", fLimit);
						jsonCastle.AddField ("MoneyToUpgradeLimit", fMoneyLimit);
				
						jsonUser.RemoveField ("Money");

						jsonUser.AddField ("Money", GamePlayManager.instance.gameMoney);
						jsonUser.RemoveField ("BaseInfo");
						jsonUser.AddField ("BaseInfo", jsonCastle);
				
						ObscuredPrefs.SetString ("UserInfo", jsonUser.ToString ());
						UpdateMoneyAndStar ();
			
				} else {
						
						// Receives the full cost; BuyGoldBar works out how much is missing.
						BuyGoldBar (fMoneyLimit);

				}
		}

		void BuyGoldBar (float fMoney)
		{
				AndroidGoogleAnalytics.Instance.SendEvent ("Button", "Click", "Buy gold Bar from UpgradeBase");

				// Shortfall shown to the player: cost 30000 with money 12000 displays 18000.
				txtMoneyNeedToBuy.GetComponent<Text> ().text = (fMoney - GamePlayManager.instance.gameMoney).ToString ();
				BGBuyGold.SetActive (true);
				// The panel's Animator is driven by the "BarStatus" integer; 1 is set when opening
				// it.
				BGBuyGold.GetComponent<Animator> ().SetInteger ("BarStatus", 1);
				bgBlackBuyGold.SetActive (true);
		}

}
