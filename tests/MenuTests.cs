/*
 * Drives the menu scene through each of its screens: starting, registering, the option bar, the
 * army screen, the soldier, skill and castle shops, the bank, awards and the tutorial's menu
 * steps. Each test builds a player with Play, edits the saved JSON before a second start when
 * needed, then calls the scene's handlers by object and method name. Results are read back both
 * from the screen (shown objects, texts and sprites) and from the save, so each check covers what
 * is displayed and what is stored. Tutorial tests depend on the order of calls, since each handler
 * advances or blocks on the stored step.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>The menu scene's jobs, each played from the start through the scene's objects and the scripts' handlers.</summary>
	public class MenuTests
	{
		// ----- helpers -----

		/// <summary>
		/// A registered player whose save is edited, started again (tap: the map opens), at a tutorial step:
		/// 30 is what the tutorial's own end writes (CharacterChoseController.StartFight: isTutorial 0); a
		/// start of the menu puts steps below 12 back to 0 with the tutorial on.
		/// </summary>
		static Play Player(Action<JSONObject> edit = null, int tutorial = 30)
		{
			// The first start only creates a player; the save is edited and the game is started
			// again so that the menu loads the edited save.
			var p = new Play().Start();
			p.Register();
			JSONObject save = p.Save();
			edit?.Invoke(save);
			// The edited JSON goes back under UserInfo before the restart, since the later start
			// reads the save from there.
			ObscuredPrefs.SetString("UserInfo", save.ToString());
			// Any step of 30 or more turns the tutorial off; a lower step, such as 12, keeps it on
			// and resumes from that step.
			ObscuredPrefs.SetInt("isTutorial", tutorial >= 30 ? 0 : 1);
			ObscuredPrefs.SetInt("Tutorial", tutorial);
			// The tap leaves the title screen, and the two-second wait lets the map screen finish
			// opening before the first assertion.
			return p.Start().Do("tap", "wait 2");
		}

		/// <summary>
		/// Removing the key before adding it makes each Put replace the value instead of adding a
		/// second entry under the same key.
		/// </summary>
		static void Put(JSONObject o, string key, float v) { o.RemoveField(key); o.AddField(key, v); }
		static void Put(JSONObject o, string key, bool v) { o.RemoveField(key); o.AddField(key, v); }
		static Action<JSONObject> Money(float m) => s => Put(s, "Money", m);

		/// <summary>
		/// An object that cannot be found counts as hidden, so assertions that a screen is closed
		/// also pass when it is missing.
		/// </summary>
		static bool Shown(string path) => Kit.Find(path)?.activeInHierarchy == true;
		static string Text(string path) => Kit.Find(path).GetComponent<Text>().text;
		static Image Img(string path) => Kit.Find(path).GetComponent<Image>();
		/// <summary>
		/// Reads the money back from the save; the overload above returns an edit that writes it.
		/// </summary>
		static float Money(Play p) => p.Save()["Money"].f;

		// ----- 2. returning player and replay -----

		[Theory]
		[InlineData(true, "ArmyBar")]
		[InlineData(false, "MapChoseScene")]
		public void AfterABattleReplayOpensTheArmyAndQuitTheMap(bool replay, string screen)
		{
			using var p = Player();
			// What the result bar's Replay / Quit does (FinishGamePlay.DelayReplayThisMap / DelayQuit).
			GamePlayManager.instance.isReplay = replay;
			GamePlayManager.instance.isJustOpen = false;
			// Level 0 is the menu; loading it with isJustOpen false takes the path of a return
			// from battle instead of the title screen.
			Application.LoadLevel(0);
			p.Do("wait 2");
			Assert.True(Shown(screen));
			Assert.False(Shown("MenuScene"));
			// Only Quit brings back the option bar; Replay opens the army screen without it.
			Assert.Equal(!replay, Shown("BarOption"));
		}

		// ----- 3. settings and info -----

		[Fact]
		public void SettingsAndInfoBarsOpenCloseAndTheirTapDoesNotLeaveTheMenu()
		{
			using var p = new Play().Start();
			p.Do("call MenuScene RegisterController.ClickButtonSetting", "tap", "wait 1");
			Assert.True(Shown("BarSetting"));
			// A status of 1 would mean the tap started leaving the menu, which must not happen
			// while the settings bar is open.
			Assert.NotEqual(1, Kit.Find("MenuScene").GetComponent<Animator>().GetInteger("status"));
			p.Do("call MenuScene RegisterController.CancelBar", "wait 1");
			Assert.False(Shown("BarSetting"));
			p.Do("call MenuScene RegisterController.ClickButtonInfo", "call MenuScene RegisterController.ChangeAnimationStateBarInfo");
			Assert.True(Shown("BarInfo"));
			p.Do("call MenuScene RegisterController.CancelBar", "wait 1");
			Assert.False(Shown("BarInfo"));
		}

		[Fact]
		public void MusicAndSoundSwitchesAreSavedInSettingAndHoldOnTheNextStart()
		{
			using var p = new Play().Start();
			p.Do("wait 1");
			// The second AudioSource on the sound controller is the one that plays the title music
			// here.
			AudioSource title = Kit.Find("SoundController").GetComponents<AudioSource>()[1];
			Assert.True(new JSONObject(ObscuredPrefs.GetString("Setting"))["Music"].b);
			Assert.True(title.isPlaying);
			p.Do("call SoundController SoundController.OnOffMusic false", "call SoundController SoundController.OnOffSound false");
			Assert.False(title.isPlaying);
			JSONObject setting = new JSONObject(ObscuredPrefs.GetString("Setting"));
			Assert.False(setting["Music"].b);
			Assert.False(setting["Sound"].b);

			// After the restart the stored Setting is read again, so the music stays off.
			p.Start().Do("wait 1");
			Assert.False(Kit.Find("SoundController").GetComponents<AudioSource>()[1].isPlaying);
		}

		// ----- 5. navigation with the option bar, the top bar and Back -----

		[Fact]
		public void TheOptionBarOpensEachScreenAndBackReturns()
		{
			using var p = Player(Money(12345));
			Assert.True(Shown("MapChoseScene"));
			p.Do("call BarOption OptionManager.EnableScene ShopScene");
			// Opening the shop also hides the top index bar; it returns only inside the three
			// sub-shops.
			Assert.True(Shown("ShopScene") && !Shown("MapChoseScene") && !Shown("IndexBar"));
			foreach (var (button, screen, title) in new[] { ("Character", "CharacterShop", "TitleCharacter"), ("Skill", "SkillShop", "TitleSkill"), ("Base", "BaseShop", "TitleBase") })
			{
				p.Do("call ShopScene ShopManager.ChoseShop " + button);
				Assert.True(Shown(screen) && !Shown("ShopScene") && !Shown("BarOption"));
				// The index bar shows the money from the save (set to 12345 by the edit), not a
				// default.
				Assert.Equal("12345", Text("IndexBar/TxtMoney"));
				Assert.Equal(title, Img("IndexBar/NameScene").sprite.name);
				p.Do("call ButtonBack BackButtonController.ReturnScene");
				// Back from a sub-shop returns to the shop list and brings back the option bar.
				Assert.True(Shown("ShopScene") && !Shown(screen) && Shown("BarOption") && !Shown("IndexBar"));
			}
			foreach (var (screen, title) in new[] { ("AwardScene", "TitleAward"), ("GoldBuyScene", "TitleBank") })
			{
				p.Do("call BarOption OptionManager.EnableScene " + screen);
				Assert.True(Shown(screen) && Shown("IndexBar") && !Shown("BarOption") && !Shown("ShopScene"));
				Assert.Equal(title, Img("IndexBar/NameScene").sprite.name);
				p.Do("call ButtonBack BackButtonController.ReturnScene");
				// The award and bank screens were opened from the option bar, so Back returns to
				// the map screen instead of the shop.
				Assert.True(Shown("MapChoseScene") && !Shown(screen) && Shown("BarOption") && !Shown("IndexBar"));
			}
			p.Do("call BarOption OptionManager.HideOptionBar");
			// Hiding the option bar is shown by the animator's isHide flag and by the button's
			// sprite change.
			Assert.True(Kit.Find("BarOption").GetComponent<Animator>().GetBool("isHide"));
			Assert.Equal("OptionHidden", Img("ButtonHideOption").sprite.name);
			p.Do("call BarOption OptionManager.EnableScene MenuScene");
			Assert.True(Shown("MenuScene") && !Shown("BarOption") && !Shown("MapChoseScene"));
			// From the title screen a tap reopens the map screen, just as at start.
			p.Do("tap", "wait 2");
			Assert.True(Shown("MapChoseScene") && !Shown("MenuScene"));
		}

		// ----- 7. the army screen -----

		static Action<JSONObject> OwnsSpearman(float money) => s => { Put(s, "Money", money); Put(s["CharacterInfo"]["Spearman"], "Own", true); };

		[Fact]
		public void ArmyPutsAndRemovesSoldiersUnlocksASlotAndFights()
		{
			using var p = Player(OwnsSpearman(20000));
			p.Do("call ArmyTopBar CharacterChoseController.ChoseMap 1");
			Assert.True(Shown("ArmyBar") && Shown("ArmyTopBar") && !Shown("MapChoseScene"));
			// Only owned soldiers get a card: the edit made Spearman owned and left Shielder
			// unowned, and the fourth slot frame stays hidden.
			Assert.True(Shown("Soldiers/Spearman") && !Shown("Soldiers/Shielder") && !Shown("SlotFrame_4"));

			p.Do("call ArmyTopBar CharacterChoseController.ChoseCharacter SwordMan/1");
			Assert.True(Img("btnCharacter_1").enabled);
			Assert.Equal("Soldier_2", Img("btnCharacter_1").sprite.name);
			// Choosing a soldier writes its number into the slot's save at once, before any fight.
			Assert.Equal(1, p.Save()["SlotInfo"]["Slot_1"]["SoldierNumber"].f);
			// A chosen card is dimmed, so its red channel drops below 1; removing it restores full
			// colour.
			Assert.NotEqual(1f, Img("SwordMan/1").color.r);
			p.Do("call ArmyTopBar CharacterChoseController.RemoveChosenCharacter btnCharacter_1");
			Assert.False(Img("btnCharacter_1").enabled);
			Assert.Equal(1f, Img("SwordMan/1").color.r);

			p.Do("call ArmyTopBar CharacterChoseController.ChoseCharacter Farmer/0", "call ArmyTopBar CharacterChoseController.ChoseCharacter SwordMan/1",
				"call ArmyTopBar CharacterChoseController.RemoveChosenCharacter btnCharacter_3");
			// Slots 1 and 2 are filled, so tapping the still-locked third slot offers to unlock
			// it.
			Assert.True(Shown("UnlockSlotBar"));
			Assert.Equal("3000 to unlock?", Text("UnlockSlotBar/Message"));
			p.Do("call ArmyTopBar CharacterChoseController.ClickUnlock", "wait 1");
			// 20000 - 3000 for the unlock = 17000, both in the save and on the army top bar.
			Assert.Equal(17000, Money(p));
			Assert.True(p.Save()["SlotInfo"]["Slot_3"]["Own"].b);
			Assert.Equal("17000", Text("ArmyTopBar/TxtMoney"));
			// Unlocking slot 3 leaves slot 4 locked.
			Assert.Equal("Lock", Img("btnCharacter_4").sprite.name);

			p.Do("call ArmyTopBar CharacterChoseController.StartFight");
			// With the new third slot and the skill slot still empty, Fight opens the not-chosen
			// bar instead of loading the battle.
			Assert.True(Shown("NotChosenBar"));
			p.Do("call ArmyTopBar CharacterChoseController.ClickCancleBGNotChose",
				"call ArmyTopBar CharacterChoseController.ChoseCharacter Spearman/2", "call ArmyTopBar CharacterChoseController.ChoseSkill Skill_1/1");
			// The skill goes into slot 7, the same slot field that soldiers use.
			Assert.Equal(1, p.Save()["SlotInfo"]["Slot_7"]["SoldierNumber"].f);
			p.Do("call ArmyTopBar CharacterChoseController.StartFight", "wait 1");
			Assert.True(Shown("EffectLoading"));
			// The loading effect shows first; the battle scene is loaded only after a further
			// second.
			p.Host.Run("wait 1");
			Assert.Equal("GamePlay", Application.loadedLevelName);
		}

		[Fact]
		public void UnlockingWithoutMoneyOpensTheBuyGoldBarThenTheBankAndBackReturnsToTheArmy()
		{
			using var p = Player(OwnsSpearman(2000));
			p.Do("call ArmyTopBar CharacterChoseController.ChoseMap 1", "call ArmyTopBar CharacterChoseController.ChoseCharacter Farmer/0",
				"call ArmyTopBar CharacterChoseController.ChoseCharacter SwordMan/1", "call ArmyTopBar CharacterChoseController.RemoveChosenCharacter btnCharacter_3");
			// 2000 is less than the 3000 unlock price, so the buy-gold bar opens instead of the
			// unlock bar and states the whole price.
			Assert.True(Shown("BarBuyGold") && !Shown("UnlockSlotBar"));
			Assert.Equal("3000", Text("BarBuyGold/MoneyNeed"));
			p.Do("call BarBuyGold BarBuyGoldController.ClickBuyGold");
			Assert.True(Shown("GoldBuyScene") && !Shown("ArmyBar"));
			p.Do("call ButtonBack BackButtonController.ReturnScene");
			// A bank opened from the army screen remembers it, so Back returns there with the top
			// bar and without the index bar.
			Assert.True(Shown("ArmyBar") && Shown("ArmyTopBar") && !Shown("GoldBuyScene") && !Shown("IndexBar"));
			// Nothing was bought: money and the slot's lock stay as they were.
			Assert.Equal(2000, Money(p));
			Assert.False(p.Save()["SlotInfo"]["Slot_3"]["Own"].b);
			// A later bank visit from the option bar has no origin: Back returns to the map.
			p.Do("call ArmyTopBar CharacterChoseController.BackToMapchose", "call BarOption OptionManager.EnableScene GoldBuyScene",
				"call ButtonBack BackButtonController.ReturnScene");
			Assert.True(Shown("MapChoseScene") && !Shown("ArmyBar") && !Shown("GoldBuyScene"));
		}

		[Fact]
		public void ASoldierOrSkillGotSinceTheLastVisitTakesItsOwnPlaceOnTheArmyScreen()
		{
			using var p = Player(s => { Put(s, "Money", 20000); Put(s, "Star", 10); Put(s["CharacterInfo"]["Shielder"], "Own", true); Put(s["SkillInfo"]["Skill_3"], "Level", 1); });
			p.Do("call ArmyTopBar CharacterChoseController.ChoseMap 1");
			// Farmer and SwordMan, then the Shielder packed into the third place; Skill_1, then Skill_3 in the second.
			Assert.Equal((240f, 120f), (Kit.Find("Soldiers/Shielder").transform.localPosition.x, Kit.Find("Skills/Skill_3").transform.localPosition.x));
			p.Do("call ArmyTopBar CharacterChoseController.BackToMapchose", "call BarOption OptionManager.EnableScene ShopScene",
				"call ShopScene ShopManager.ChoseShop Character", "call CharacterShop ShopCharacterManager.LoadCharacterInfo Spearman",
				"call CharacterShop ShopCharacterManager.BuySoldier", "call ButtonBack BackButtonController.ReturnScene",
				"call ShopScene ShopManager.ChoseShop Skill", "call SkillShop UpgradeSkillManager.ChoseSkill Skill_2", "call SkillShop UpgradeSkillManager.UpgradeSKill",
				"call ButtonBack BackButtonController.ReturnScene", "call BarOption OptionManager.EnableScene MapChoseScene", "call ArmyTopBar CharacterChoseController.ChoseMap 1");
			// The Spearman bought in the shop and Skill_2 upgraded with stars (3 of the 10) must
			// slot into list order and push the later entries along.
			float[] soldiers = new[] { "Farmer", "SwordMan", "Spearman", "Shielder" }.Select(n => Kit.Find("Soldiers/" + n).transform.localPosition.x).ToArray();
			float[] skills = new[] { 1, 2, 3 }.Select(n => Kit.Find("Skills/Skill_" + n).transform.localPosition.x).ToArray();
			// Places are 120 apart in list order: Farmer 0, SwordMan 120, Spearman 240, Shielder
			// 360.
			Assert.Equal(new[] { 0f, 120f, 240f, 360f }, soldiers);
			Assert.Equal(new[] { 0f, 120f, 240f }, skills);
		}

		// ----- 8. the soldier shop -----

		[Fact]
		public void ShopBuysASoldierALevelAndSpendsThePoint()
		{
			using var p = Player(Money(20000));
			p.Do("call BarOption OptionManager.EnableScene ShopScene", "call ShopScene ShopManager.ChoseShop Character",
				"call CharacterShop ShopCharacterManager.LoadCharacterInfo Spearman");
			Assert.True(Shown("BarUpgrade/ButtonBuy") && Shown("BarUpgrade/Chain") && Shown("Preview/Spearman"));
			// The Spearman's price, 3000, is shown before buying, with the buy button and the lock
			// chain.
			Assert.Equal("3000", Text("BarUpgrade/Money"));
			p.Do("call CharacterShop ShopCharacterManager.BuySoldier", "wait 1");
			// 20000 - 3000 = 17000; after the purchase the owned icon replaces the price icon and
			// the level button appears.
			Assert.Equal(17000, Money(p));
			Assert.Equal("17000", Text("IndexBar/TxtMoney"));
			Assert.True(p.Save()["CharacterInfo"]["Spearman"]["Own"].b);
			Assert.True(Shown("List/Spearman/IconOwn") && !Shown("List/Spearman/IconMoney") && Shown("BarUpgrade/ButtonLevel"));
			Assert.True(Kit.Find("Preview/Spearman").GetComponent<Animator>().GetBool("isMove"));

			// A level costs 500 (17000 to 16500), gives one point and doubles the next level price
			// to 1000.
			p.Do("call CharacterShop ShopCharacterManager.UpgradeLevel");
			JSONObject spear = p.Save()["CharacterInfo"]["Spearman"];
			Assert.Equal(16500, Money(p));
			Assert.Equal(1, spear["Point"].f);
			Assert.Equal(1000, spear["MoneyToUpgrade"].f);
			Assert.Equal("PlusOn", Img("BarUpgrade/Plus_1").sprite.name);
			// Spending the point on the first stat raises Dame to 135 and uses the point up.
			p.Do("call CharacterShop ShopCharacterManager.UpgradeSkill 1");
			spear = p.Save()["CharacterInfo"]["Spearman"];
			Assert.Equal(135, spear["Dame"].f);
			Assert.Equal(0, spear["Point"].f);
			Assert.Equal("135", Text("BarUpgrade/Dame"));
			// With no points left, a second upgrade changes nothing.
			p.Do("call CharacterShop ShopCharacterManager.UpgradeSkill 1");
			Assert.Equal(135, p.Save()["CharacterInfo"]["Spearman"]["Dame"].f);
		}

		[Fact]
		public void BuyingWithoutMoneyOpensTheBuyGoldBarAndChangesNothing()
		{
			using var p = Player();
			p.Do("call BarOption OptionManager.EnableScene ShopScene", "call ShopScene ShopManager.ChoseShop Character",
				"call CharacterShop ShopCharacterManager.LoadCharacterInfo Mighty Knight", "call CharacterShop ShopCharacterManager.BuySoldier", "wait 1");
			Assert.True(Shown("BarBuyGold"));
			// Mighty Knight's 9000 is more than the 6000 the player has, so the bar opens with
			// that price and neither money nor ownership changes.
			Assert.Equal("9000", Text("BarBuyGold/MoneyNeed"));
			Assert.Equal(6000, Money(p));
			Assert.False(p.Save()["CharacterInfo"]["Mighty Knight"]["Own"].b);
		}

		// ----- 9. skills -----

		[Theory]
		[InlineData(10, 1, 7)]
		[InlineData(2, 0, 2)]
		public void ASkillUpgradeSpendsStars(float stars, float level, float starsLeft)
		{
			using var p = Player(s => Put(s, "Star", stars));
			p.Do("call BarOption OptionManager.EnableScene ShopScene", "call ShopScene ShopManager.ChoseShop Skill",
				"call SkillShop UpgradeSkillManager.ChoseSkill Skill_2");
			// Skill_2's first level costs 3 stars: with 10 stars 7 remain and the next level costs
			// 5; with 2 stars the upgrade is refused.
			Assert.Equal("3", Text("SkillPanel/StarCost"));
			p.Do("call SkillShop UpgradeSkillManager.UpgradeSKill", "wait 1.5");
			JSONObject skill = p.Save()["SkillInfo"]["Skill_2"];
			Assert.Equal(level, skill["Level"].f);
			Assert.Equal(starsLeft, p.Save()["Star"].f);
			Assert.Equal(starsLeft.ToString(), Text("IndexBar/TxtStar"));
			// The not-enough-stars bar shows only when the upgrade was refused.
			Assert.Equal(level == 1, !Shown("NotEnoughStarBar"));
			Assert.Equal(level == 1 ? "LevelOn" : "LevelOff", Img("SkillIcon_2/Levels/Level_1").sprite.name);
			Assert.Equal("SkillIcon_2_" + level, Img("SkillPanel/IconStatus").sprite.name);
			if (level == 1) Assert.Equal("5", Text("SkillPanel/StarCost"));
		}

		// ----- 10. the castle -----

		[Fact]
		public void CastleUpgradesSpendMoneyUntilTheBuyGoldBar()
		{
			using var p = Player(Money(20000));
			p.Do("call BarOption OptionManager.EnableScene ShopScene", "call ShopScene ShopManager.ChoseShop Base");
			// The castle's next HP is shown as 2500 before the upgrade.
			Assert.Equal("2500", Text("HP/Next"));
			p.Do("call BaseShop UpgradeCastle.UpgradeCastleHP", "wait 1");
			JSONObject castle = p.Save()["BaseInfo"];
			Assert.Equal(2500, castle["HP"].f);
			Assert.Equal(20000, castle["MoneyToUpgradeHP"].f);
			// The HP upgrade costs 10000: 20000 - 10000 = 10000, and the next HP price is 20000.
			Assert.Equal(10000, Money(p));
			Assert.Equal(("2500", "3000", "20000", "10000"), (Text("HP/Now"), Text("HP/Next"), Text("HP/Cost"), Text("IndexBar/TxtMoney")));
			// The two further upgrades leave the money at 0; the one that then lacks money opens
			// the buy-gold bar asking 10000.
			p.Do("call BaseShop UpgradeCastle.UpgradeCastlePK", "call BaseShop UpgradeCastle.UpgradeCastleHumanLimit");
			castle = p.Save()["BaseInfo"];
			Assert.Equal((250f, 15f, 0f), (castle["PK"].f, castle["Limit"].f, Money(p)));
			Assert.True(Shown("BarBuyGold"));
			Assert.Equal("10000", Text("BarBuyGold/MoneyNeed"));
		}

		// ----- 11. the bank -----

		[Fact]
		public void TheBankSellsGoldOnlyWhenTheStorePays()
		{
			using var p = Player();
			p.Do("call BarOption OptionManager.EnableScene GoldBuyScene");
			// The first bank item shows 15000 gold.
			Assert.Equal("15000", Text("GoldBuyScene/Gold_1"));
			p.Do("call GoldBuyScene BuyGoldController.ClickItem_2");
			// Without a paid answer from the store, a click on item 2 adds nothing.
			Assert.Equal(6000, Money(p));
			// The second item's product id, as the bank's own constant holds it.
			string sku = (string)typeof(BuyGoldController).GetField("ProductID_2", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
			// The paid answer is keyed by the product id stored in the bank's private static
			// field, read by reflection.
			AndroidInAppPurchaseManager.instance.AnswerPaid(sku);
			p.Do("call GoldBuyScene BuyGoldController.ClickItem_2");
			// After payment, 6000 + 15000 = 21000, in the save and on the index bar.
			Assert.Equal(21000, Money(p));
			Assert.Equal(21000, p.Save()["Money"].f);
			Assert.Equal("21000", Text("IndexBar/TxtMoney"));
			// Buying gold does not turn on RemoveAds.
			Assert.Equal(0, ObscuredPrefs.GetInt("RemoveAds"));
		}

		// ----- 12. awards -----

		[Fact]
		public void AReachedAwardShowsTheNoticeAndClaimingPaysIt()
		{
			// One saved win makes the 1Win award claimable, so the notice badge shows on the map
			// screen.
			using var p = Player(s => Put(s["RewardManager"], "WinCount", 1));
			Assert.True(Shown("NotiAward"));
			p.Do("call BarOption OptionManager.EnableScene AwardScene");
			Assert.True(Shown("1Win/Receive") && !Shown("1Win/Black") && !Shown("1Win/Received"));
			Assert.True(Shown("10Win/Black") && !Shown("10Win/Receive") && !Shown("1Lose/Receive"));
			p.Do("call Awards AwardManager.GetReward isGet1Win", "wait 1");
			// Claiming 1Win pays 500: 6000 + 500 = 6500, and the award is marked received in the
			// save.
			Assert.Equal(6500, Money(p));
			Assert.True(p.Save()["RewardManager"]["isGet1Win"].b);
			Assert.True(Shown("1Win/Received") && !Shown("1Win/Receive"));
			Assert.Equal("6500", Text("IndexBar/TxtMoney"));
			p.Do("call ButtonBack BackButtonController.ReturnScene");
			// With nothing left to claim, the badge is gone after returning to the map.
			Assert.True(Shown("MapChoseScene") && !Shown("NotiAward"));
		}

		// ----- 13. the tutorial's menu steps -----

		[Fact]
		public void TheTutorialGuidesANewPlayerStepByStepToTheFight()
		{
			using var p = new Play().Start();
			p.Register();
			int Step() => ObscuredPrefs.GetInt("Tutorial");
			// Right after registering, the tutorial is on at step 0.
			Assert.Equal((1, 0), (ObscuredPrefs.GetInt("isTutorial"), Step()));
			p.Do("call BarOption OptionManager.EnableScene ShopScene");
			Assert.True(Shown("ShopScene"));
			p.Do("call BarOption OptionManager.EnableScene MapChoseScene", "call Tutorial TutorialController.Tutorial_1", "wait 2");
			Assert.Equal(1, Step());
			Assert.True(Shown("Finger"));
			// At step 1 the option bar cannot be hidden; from step 2 it can.
			p.Do("call BarOption OptionManager.HideOptionBar");
			Assert.False(Kit.Find("BarOption").GetComponent<Animator>().GetBool("isHide"));
			p.Do("call Tutorial TutorialController.Tutorial_2", "call BarOption OptionManager.HideOptionBar");
			Assert.Equal(2, Step());
			Assert.True(Kit.Find("BarOption").GetComponent<Animator>().GetBool("isHide"));
			p.Do("call Tutorial TutorialController.Tutorial_3", "call ArmyTopBar CharacterChoseController.ChoseMap 1");
			Assert.Equal(3, Step());
			// At step 3 SwordMan is refused: Farmer must be chosen first (step 4), then SwordMan
			// (step 5).
			p.Do("call ArmyTopBar CharacterChoseController.ChoseCharacter SwordMan/1");
			Assert.Equal(3, Step());
			Assert.False(Img("btnCharacter_1").enabled);
			p.Do("call ArmyTopBar CharacterChoseController.ChoseCharacter Farmer/0");
			Assert.Equal(4, Step());
			p.Do("call ArmyTopBar CharacterChoseController.ChoseCharacter SwordMan/1");
			Assert.Equal(5, Step());
			// During the tutorial Back from the army screen is ignored, so the army bar stays
			// open.
			p.Do("call ArmyTopBar CharacterChoseController.BackToMapchose");
			Assert.True(Shown("ArmyBar"));
			p.Do("call ArmyTopBar CharacterChoseController.ChoseSkill Skill_1/1");
			Assert.Equal(6, Step());
			// Fight at step 6 moves to step 7 and marks the fight button for battle.
			p.Do("call ArmyTopBar CharacterChoseController.StartFight");
			Assert.Equal(7, Step());
			Assert.True(Kit.Find("ButtonFight").GetComponent<Animator>().GetBool("isBattle"));
		}

		[Fact]
		public void AfterTheFirstBattleTheTutorialLeadsThroughAwardsShopAndUnlockingToTheEnd()
		{
			// As the first battle leaves it: lost once, Farmer and SwordMan in slots 1-2, Thunder in slot 7, step 12.
			using var p = Player(s =>
			{
				Put(s["RewardManager"], "LoseCount", 1);
				Put(s["SlotInfo"]["Slot_1"], "SoldierNumber", 0); Put(s["SlotInfo"]["Slot_2"], "SoldierNumber", 1); Put(s["SlotInfo"]["Slot_7"], "SoldierNumber", 1);
			}, tutorial: 12);
			int Step() => ObscuredPrefs.GetInt("Tutorial");
			// Step 12 is not reset by the start; at this step the award screen stays closed until
			// Tutorial_Award moves to step 13.
			p.Do("call BarOption OptionManager.EnableScene AwardScene");
			Assert.False(Shown("AwardScene"));
			p.Do("call Tutorial TutorialController.Tutorial_Award", "call BarOption OptionManager.EnableScene AwardScene");
			Assert.Equal(13, Step());
			Assert.True(Shown("AwardScene") && Shown("1Lose/Receive"));
			// The award list cannot be scrolled during this step, keeping 1Lose in view.
			Assert.False(Kit.Find("AwardScroll").GetComponent<ScrollRect>().enabled);
			p.Do("call Awards AwardManager.GetReward isGet1Lose", "call ButtonBack BackButtonController.ReturnScene");
			// Claiming and going back advances two steps, from 13 to 15.
			Assert.Equal(15, Step());
			Assert.True(Shown("MapChoseScene") && !Shown("AwardScene"));

			// The skill shop stays closed here; only the character shop continues the tutorial.
			p.Do("call BarOption OptionManager.EnableScene ShopScene", "call ShopScene ShopManager.ChoseShop Skill");
			Assert.False(Shown("SkillShop"));
			// Each shop action advances one step: choosing Spearman 16, buying 17, a level 18, a
			// stat 19, closing the bar 20, Back 21.
			p.Do("call ShopScene ShopManager.ChoseShop Character", "call CharacterShop ShopCharacterManager.LoadCharacterInfo Spearman");
			Assert.Equal(16, Step());
			p.Do("call CharacterShop ShopCharacterManager.BuySoldier");
			Assert.Equal(17, Step());
			p.Do("call CharacterShop ShopCharacterManager.UpgradeLevel");
			Assert.Equal(18, Step());
			p.Do("call CharacterShop ShopCharacterManager.UpgradeSkill 2");
			Assert.Equal(19, Step());
			p.Do("call CharacterShop ShopCharacterManager.CancelUpgradeBar");
			Assert.Equal(20, Step());
			p.Do("call ButtonBack BackButtonController.ReturnScene");
			Assert.Equal(21, Step());
			Assert.True(Shown("ShopScene") && Shown("BarOption"));

			p.Do("call BarOption OptionManager.EnableScene MapChoseScene", "call Tutorial TutorialController.Tutorial_ChoseMap2",
				"call Tutorial TutorialController.Tutorial_ShowMap2", "call ArmyTopBar CharacterChoseController.ChoseMap 2");
			// The two map-2 steps and choosing map 2 bring the tutorial to 24.
			Assert.Equal(24, Step());
			p.Do("call ArmyTopBar CharacterChoseController.RemoveChosenCharacter btnCharacter_3");
			Assert.Equal(25, Step());
			Assert.True(Shown("UnlockSlotBar"));
			// Unlocking the third slot and placing the Spearman there reaches step 26.
			p.Do("call ArmyTopBar CharacterChoseController.ClickUnlock", "call ArmyTopBar CharacterChoseController.ChoseCharacter Spearman/2");
			Assert.Equal(26, Step());
			// The Spearman (3000), its level (500) and the third slot (3000) use up all the
			// starting money together with the loss award.
			Assert.Equal(0, Money(p));
			p.Do("call ArmyTopBar CharacterChoseController.StartFight");
			// Fight at step 26 ends the tutorial: isTutorial 0 and step 30, the values the Player
			// helper treats as done.
			Assert.Equal((0, 30), (ObscuredPrefs.GetInt("isTutorial"), Step()));
		}
	}
}
