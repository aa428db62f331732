using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The battle scene's jobs (14-22), played from the army screen's Fight through the slot buttons, the bars and the clock.</summary>
	public class BattleTests
	{
		// A press on slot N (screen x 100 + 120 (N - 1), y 40), then a drag to these heights lands the soldier on that lane.
		const string Bot = "move 400 177", Mid = "move 400 261", Top = "move 400 365";
		static string Slot(int n) => "press " + (100 + (n - 1) * 120) + " 40 Slot_" + n;

		/// <summary>
		/// A registered player past the tutorial takes SwordMan (slot 1), Farmer or the given unit, owned (slot 2), and the Thunder
		/// skill, or the given one at level 1 (slot 7) on the army screen of map, and fights. tutorialStep, if given, is the tutorial's
		/// step as the battle loads (7: the tutorial's own battle); before, if given, is played in the menu first.
		/// </summary>
		static Play Battle(int map = 1, int tutorialStep = 0, int skill = 1, string unit = "Farmer/0", string[] before = null)
		{
			Play p = new Play().Start().Register();
			ObscuredPrefs.SetInt("isTutorial", 0);
			ObscuredPrefs.SetInt("Tutorial", 30);
			// As if the unit (slot 2) had been bought in the shop.
			JSONObject own = M.jsonUser["CharacterInfo"][unit.Split('/')[0]];
			own.RemoveField("Own");
			own.AddField("Own", true);
			if (before != null) p.Do(before);
			if (skill > 1)
			{
				// As if its level had been bought with stars.
				JSONObject s = M.jsonUser["SkillInfo"]["Skill_" + skill];
				s.RemoveField("Level");
				s.AddField("Level", 1);
			}
			const string army = "call ArmyTopBar CharacterChoseController.";
			p.Do(army + "ChoseMap " + map, army + "ChoseCharacter SwordMan/1", army + "ChoseCharacter " + unit,
				army + "ChoseSkill Skill_" + skill + "/" + skill, army + "StartFight");
			if (tutorialStep > 0) { ObscuredPrefs.SetInt("isTutorial", 1); ObscuredPrefs.SetInt("Tutorial", tutorialStep); }
			p.Do("wait 1.5");
			Assert.Equal("GamePlay", Application.loadedLevelName);
			return p;
		}

		static GamePlayManager M => GamePlayManager.instance;
		static bool Shown(string name) => Kit.Find(name)?.activeInHierarchy == true;
		static GameObject[] Live(string name) => Object.FindObjectsOfType<CharacterStatus>().Select(c => c.gameObject).Where(g => g.name == name + "(Clone)").ToArray();
		static JSONObject Rewards(Play p) => p.Save()["RewardManager"];

		[Fact]
		public void TheMapSetsUpMinesCastlesAndSlots()
		{
			using Play p = Battle(1);
			Assert.Equal(4, Enumerable.Range(1, 9).Count(i => Shown("GoldMine_" + i)));
			Assert.Equal(3000f, Kit.Find("BG_2").GetComponent<BaseStatus>().fBaseHP);
			Assert.Equal(2000f, Kit.Find("BG_1").GetComponent<BaseStatus>().fBaseHP);
			string screen = p.Screen();
			foreach (string s in new[] { "Slot_1/Cost: \"30\"", "Slot_2/Cost: \"40\"", "Slot_7/Cost: \"80\"", "NameAlly: \"Alice\"", "NameEnemy: \"Acacia plateau\"",
				"[Canvas/Slots/Slot_1] Soldier_2", "[Canvas/Slots/Slot_3] Lock", "[Canvas/Slots/Slot_7] Skill_1" })
				Assert.Contains(s, screen);
			Assert.Equal(3.84f, Camera.main.orthographicSize, 2);
		}

		[Fact]
		public void ASoldierDraggedToALaneLandsCostsGoldAndItsMarkerFollowsIt()
		{
			using Play p = Battle();
			p.Do(Slot(1), Mid, "release");
			GameObject sword = Live("SwordMan").Single();
			Assert.Equal(-0.26f, sword.transform.position.y, 3);
			Assert.Equal(-3f, sword.transform.position.x, 1);
			Assert.Equal(("ally", 70f, 1f), (sword.tag, M.fGold, M.fLimit));
			Assert.True(Shown("Black_1"));
			p.Do(Slot(1));
			Assert.Single(Live("SwordMan"));   // the slot cools down
			p.Do("release");
			Transform marker = Kit.Find("MiniMap/NodeAlly(Clone)").transform;
			float x = marker.localPosition.x;
			p.Do("wait 3");
			Assert.True(marker.localPosition.x > x && sword.transform.position.x > -3f);
			Assert.False(Shown("Black_1"));
		}

		[Fact]
		public void TheFirstSkeletonMeetsOurSwordsmenAndDiesAndTheKillCounts()
		{
			using Play p = Battle();
			p.Do(Slot(1), Bot, "release", "wait 3.5", Slot(1), Mid, "release", "wait 3.5", Slot(1), Top, "release");
			Assert.Equal(10f, M.fGold);
			p.Do("wait 30");
			Assert.Contains(M.lstEnemy, e => e.name == "Skeleton(Clone)" && !e.activeSelf);
			Assert.Equal(M.lstEnemy.Count(e => !e.activeSelf), M.killCount);
		}

		[Fact]
		public void AFarmerAtAGoldMineRaisesGold()
		{
			using Play p = Battle();
			p.Do(Slot(2), Mid, "release");
			Assert.Equal(60f, M.fGold);
			p.Do("wait 8");
			Assert.True(M.fGold >= 66f, "gold " + M.fGold);
			Assert.Contains(Live("Farmer").Single(), Kit.Find("GoldMine_3").GetComponent<GoldMineController>().lstFarmer);
		}

		[Fact]
		public void AnUndefendedCastleFallsTheLoseBarShowsAndQuitReturnsToTheMenuWithTheSave()
		{
			using Play p = Battle();
			p.Do("wait 95");
			Assert.True(M.isLose && Shown("LoseBar") && Shown("ImgBlack"));
			Assert.Equal(1f, Rewards(p)["LoseCount"].f);
			p.Do("call LoseBar FinishGamePlay.QuitThisMap", "wait 3");
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.Equal("Alice", p.Save()["UserName"].str);
			Assert.Equal(1f, Rewards(p)["LoseCount"].f);
			Assert.Equal(1f, p.Save()["SlotInfo"]["Slot_1"]["SoldierNumber"].f);
		}

		[Fact]
		public void SwordsmenBreakTheEnemyCastleTheVictoryBarShowsAndReplayOpensTheArmy()
		{
			using Play p = Battle();
			p.Do(Slot(1), Bot, "release", "wait 3.5", Slot(1), Mid, "release", "wait 3.5", Slot(1), Top, "release", "wait 55");
			Assert.True(M.isWin && Shown("VictoryBar"));
			Assert.Equal(1f, Rewards(p)["WinCount"].f);
			Assert.True(Rewards(p)["WinWithoutUseSkill"].b);
			p.Do("call BG_2 BaseStatus.RateDialogPopUp");
			Assert.NotNull(AndroidRateUsPopUp.Current);
			p.Do("call VictoryBar FinishGamePlay.ReplayThisMap", "wait 3");
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.True(Shown("ArmyBar"));
		}

		[Fact]
		public void PauseStopsTheClockAndResumeOrEscapeGivesItBack()
		{
			using Play p = Battle();
			Timer clock = Kit.Find("Timer").GetComponent<Timer>();
			p.Do("call ButtonPause ButtonPauseController.EnablePauseBar");
			float left = clock.fStartTime;
			p.Do("wait 2");
			Assert.True(Shown("PauseBar") && Time.timeScale == 0 && clock.fStartTime == left);
			p.Do("call PauseBar PauseController.Resume", "wait 1");
			Assert.True(!Shown("PauseBar") && clock.fStartTime < left);
			p.Do("key Escape");
			Assert.True(Shown("PauseBar") && Time.timeScale == 0);
			p.Do("key Escape");
			Assert.True(!Shown("PauseBar") && Time.timeScale == 1);
		}

		[Fact]
		public void TheTutorialBattleGuidesTheDeploysAndTheFirstSkeletonInView()
		{
			using Play p = Battle(1, tutorialStep: 7).Do("wait 2");
			Assert.Equal(8, ObscuredPrefs.GetInt("Tutorial"));
			Assert.True(Shown("Finger") && Time.timeScale == 0.1f);
			p.Do(Slot(1), Top, "release");
			Assert.True(!Shown("Finger") && Time.timeScale == 1f);
			p.Do("wait 20");
			Assert.Equal(9, ObscuredPrefs.GetInt("Tutorial"));
			p.Do(Slot(2), Top, "release");
			Assert.Equal(10, ObscuredPrefs.GetInt("Tutorial"));
			p.Do("wait 25");
			Assert.Equal(11, ObscuredPrefs.GetInt("Tutorial"));
			Assert.True(Shown("Finger"));
		}

		[Fact]
		public void ChoosingMap3RunsMap3sEnemySchedule()
		{
			using Play p = Battle(3);
			Assert.Equal(3, M.mapNumber);
			p.Do("wait 25");
			// Map 3 sends a Skeleton at 17 s and a Tanker at 25 s (map 1 an Armor Skeleton).
			Assert.Equal(new[] { "Skeleton(Clone)", "Tanker(Clone)" }, M.lstEnemy.Select(e => e.name).ToArray());
		}

		[Fact]
		public void AThunderCastOverTwoSkeletonsSpendsPKAndHitsBothAndAReleaseOutsideCostsNothing()
		{
			using Play p = Battle();
			// Map 1: Skeletons at 20 s and 30 s, an Armor Skeleton at 25 s, each on a random lane; wait for two side by side.
			GameObject[] two = null;
			for (int i = 0; i < 60 && two == null; i++)
			{
				p.Do("wait 1");
				two = M.lstEnemy.Where(e => e.activeInHierarchy && e.tag == "enemy").GroupBy(s => s.transform.position.y).Select(g => g.OrderBy(s => s.transform.position.x).ToArray())
					.FirstOrDefault(g => g.Length == 2 && g[1].transform.position.x - g[0].transform.position.x < 0.8f);
			}
			Assert.NotNull(two);
			float pk = M.fPK;
			p.Do(Slot(7), "move 640 700", "release");
			Assert.Equal(pk, M.fPK);
			Assert.False(Shown("Black_7"));

			Vector3 mid = Camera.main.WorldToScreenPoint((two[0].transform.position + two[1].transform.position) / 2);
			float[] hp = two.Select(s => s.GetComponent<CharacterStatus>().fHP).ToArray();
			p.Do("wait 0.5", Slot(7), $"move {mid.x:0} {mid.y:0}", "release", "wait 1.5");
			Assert.Equal(pk - 80, M.fPK);
			Assert.True(Shown("Black_7"));
			Assert.True(two[0].GetComponent<CharacterStatus>().fHP < hp[0] && two[1].GetComponent<CharacterStatus>().fHP < hp[1]);
		}

		[Fact]
		public void AnEnemyCastleUnder30PercentFromMap4CallsItsBoomerWavesOnce()
		{
			using Play p = Battle(4);
			BaseStatus castle = Kit.Find("BG_2").GetComponent<BaseStatus>();
			// Hits at the gate, as a soldier's Attack deals them: the first takes it under 30%, the second finds the waves called.
			castle.TakeDame(castle.fBaseHP * 0.75f, 0);
			castle.TakeDame(1, 0);
			p.Do("wait 4");
			// Map 4: two waves, one Boomer a lane each, before the schedule's first enemy (15 s).
			Assert.Equal(6, M.lstEnemy.Count(e => e.name == "Boomer(Clone)"));
			Assert.Equal(3, M.lstEnemy.Select(e => e.GetComponent<CharacterStatus>().strLane).Distinct().Count());
		}

		[Fact]
		public void ZyrasRingFindsTheEnemyInsideItAndItsVinesHoldAndHurtIt()
		{
			using Play p = Battle(skill: 2);
			p.Do("wait 21");
			GameObject skeleton = M.lstEnemy.Single();
			float hp = skeleton.GetComponent<CharacterStatus>().fHP;
			Vector3 at = Camera.main.WorldToScreenPoint(skeleton.transform.position);
			p.Do(Slot(7), $"move {at.x:0} {at.y:0}", "release", "wait 0.5");
			// One vine, dropped on the one enemy the ring holds (with none inside, the ring's own points get them).
			Assert.Single(Object.FindObjectsOfType<DameOfSkill>(), v => v.tag == "hold" && Mathf.Abs(v.transform.position.x - (skeleton.transform.position.x - 0.2f)) < 0.3f);
			Assert.Single(Object.FindObjectsOfType<DameOfSkill>(), v => v.tag == "hold");
			p.Do("wait 0.5");
			Assert.Equal(50f, M.fPK);
			Assert.True(skeleton.GetComponent<CharacterStatus>().fHP < hp);
			Assert.True(skeleton.GetComponent<CharacterStatus>().isStuned);
		}

		[Fact]
		public void AVarusArrowHitsTheSkeletonOnce()
		{
			using Play p = Battle(skill: 5);
			p.Do("wait 21");
			CharacterStatus skeleton = M.lstEnemy.Single().GetComponent<CharacterStatus>();
			M.fPK += 50;   // Varus needs 150, as if five allies had fallen
			p.Do("wait 1");
			Vector3 at = Camera.main.WorldToScreenPoint(skeleton.transform.position + Vector3.up * 0.2f);
			p.Do(Slot(7), $"move {at.x:0} {at.y:0}", "release", "wait 1.5");
			Assert.Equal(skeleton.fStartingHP - 585, skeleton.fHP);
		}

		[Fact]
		public void AThunderStrikesTheSkeletonStayingUnderItAgainHalfASecondLater()
		{
			using Play p = Battle();
			p.Do("wait 21");
			CharacterStatus skeleton = M.lstEnemy.Single().GetComponent<CharacterStatus>();
			Vector3 at = Camera.main.WorldToScreenPoint(skeleton.transform.position + Vector3.up * 0.2f);
			p.Do(Slot(7), $"move {at.x:0} {at.y:0}", "release", "wait 1.5");
			// The strike as it lands, and its tick at 0.5 s, while the zone lasts (0.9 s).
			Assert.Equal(skeleton.fStartingHP - 2 * (200 - skeleton.fArmor), skeleton.fHP);
		}

		[Fact]
		public void ADevilCanonTakesAVarusArrowOnce()
		{
			using Play p = Battle(15, skill: 5);
			// Map 15 sends a Devil canon at 40 s.
			p.Do("wait 42");
			CharacterStatus canon = M.lstEnemy.Single(e => e.name == "Devil canon(Clone)").GetComponent<CharacterStatus>();
			M.fPK = 150;
			p.Do("wait 0.5");
			Vector3 at = Camera.main.WorldToScreenPoint(canon.transform.position + Vector3.up * 0.2f);
			p.Do(Slot(7), $"move {at.x:0} {at.y:0}", "release", "wait 1.5");
			Assert.Equal(canon.fStartingHP - (600 - canon.fArmor), canon.fHP);
		}

		static readonly System.Collections.Generic.Dictionary<string, string> LaneMove = new() { ["Bot"] = Bot, ["Mid"] = Mid, ["Top"] = Top };

		/// <summary>Map 1's first Skeleton comes (21 s); the unit of slot 2 is dragged onto its lane.</summary>
		static Play FirstSkeletonMeets(string unit, out CharacterStatus skeleton)
		{
			Play p = Battle(unit: unit).Do("wait 21");
			skeleton = M.lstEnemy.Single().GetComponent<CharacterStatus>();
			M.fGold += 100;   // these units (100) need more gold than a battle starts with, as if the mines had paid
			return p.Do(Slot(2), LaneMove[skeleton.strLane], "release");
		}

		[Fact]
		public void ADeathRayBurnsTheSkeletonWithoutAnError()
		{
			using Play p = FirstSkeletonMeets("Death Ray/19", out CharacterStatus skeleton);
			// Do fails on any script error, as every swing of the ray reaches the Skeleton.
			for (int i = 0; i < 40 && skeleton.fHP == skeleton.fStartingHP; i++) p.Do("wait 0.5");
			p.Do("wait 3");
			Assert.True(skeleton.fHP < skeleton.fStartingHP);
		}

		[Fact]
		public void AThunderSoldiersKillGivesTenPK()
		{
			using Play p = FirstSkeletonMeets("Thunder/6", out _);
			float pk = M.fPK;
			for (int i = 0; i < 40 && M.killCount == 0; i++) p.Do("wait 0.5");
			p.Do("wait 0.5");
			Assert.Equal(1, M.killCount);
			Assert.Equal(pk + 10, M.fPK);
		}

		[Fact]
		public void AMedicHealsTheWoundedAllyBesideHer()
		{
			using Play p = Battle(unit: "Medic/8");
			p.Do(Slot(1), Bot, "release", Slot(2), Bot, "release");
			CharacterStatus sword = Live("SwordMan").Single().GetComponent<CharacterStatus>();
			sword.TakeDame(200);   // as a Skeleton's blows would
			float hp = sword.fHP;
			p.Do("wait 1");
			Assert.True(sword.fHP > hp, "hp " + hp + " -> " + sword.fHP);
		}

		[Fact]
		public void AMedicLandingOnASkeletonAtTheGateFightsItAndDoesNotHealIt()
		{
			using Play p = Battle(unit: "Medic/8");
			p.Do("wait 21");
			CharacterStatus skeleton = M.lstEnemy.Single().GetComponent<CharacterStatus>();
			for (int i = 0; i < 90 && !skeleton.isAttack; i++) p.Do("wait 0.5");
			M.fGold += 100;   // the Medic (100) needs more gold than a battle starts with
			// She lands already inside the range of the Skeleton striking the castle, so only her stay messages meet it.
			p.Do(Slot(2), LaneMove[skeleton.strLane], "release", "wait 6");
			Assert.DoesNotContain(skeleton.gameObject, Live("Medic").Single().GetComponent<MedicController>().lstEnemyAttacking);
			Assert.True(skeleton.fHP <= 0, "hp " + skeleton.fHP);
		}

		// The castle's last HP struck as a soldier's Attack deals it.
		static void Fell(string castle) { BaseStatus b = Kit.Find(castle).GetComponent<BaseStatus>(); b.TakeDame(b.fBaseHP, 0); }

		[Theory]
		[InlineData("BG_2", "WinCount")]
		[InlineData("BG_1", "LoseCount")]
		public void OneFallenCastleIsSavedAsOneWinOrLoss(string castle, string count)
		{
			using Play p = Battle();
			// Two soldiers strike the last HP in the same frame.
			Fell(castle);
			Fell(castle);
			Assert.Equal(1f, Rewards(p)[count].f);
		}

		[Fact]
		public void ASkillFreeWinAfterABattleWithASkillEarnsWinWithoutUseSkill()
		{
			using Play p = Battle();
			p.Do(Slot(7), "move 700 300", "release");
			Fell("BG_2");
			Assert.False(Rewards(p)["WinWithoutUseSkill"].b);
			p.Do("wait 8", "call VictoryBar FinishGamePlay.ReplayThisMap", "wait 3", "call ArmyTopBar CharacterChoseController.StartFight", "wait 1.5");
			Assert.Equal("GamePlay", Application.loadedLevelName);
			Fell("BG_2");
			Assert.Equal(2f, Rewards(p)["WinCount"].f);
			Assert.True(Rewards(p)["WinWithoutUseSkill"].b);
		}

		[Fact]
		public void ALevelUpBeforeAFightIsSavedAndItsAwardShows()
		{
			using Play p = Battle(before: new[] { "call BarOption OptionManager.EnableScene ShopScene", "call ShopScene ShopManager.ChoseShop Character",
				"call CharacterShop ShopCharacterManager.LoadCharacterInfo SwordMan", "call CharacterShop ShopCharacterManager.UpgradeLevel",
				"call BarOption OptionManager.EnableScene MapChoseScene" });
			Fell("BG_2");
			Assert.Equal(1f, Rewards(p)["UpgradeCount"].f);
			p.Do("wait 8", "call VictoryBar FinishGamePlay.QuitThisMap", "wait 3");
			Assert.True(Shown("NotiAward"));
			p.Do("call BarOption OptionManager.EnableScene AwardScene");
			Assert.True(Shown("1Upgrade/Receive"));
		}
	}
}
