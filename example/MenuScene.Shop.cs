using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class MenuScene
	{
		/// <summary>The order of soldiers in the shop and army lists and in the save's CharacterInfo.</summary>
		public static readonly string[] Soldiers = {"Farmer","SwordMan","Spearman","Shielder","Gunner","Knight","Thunder","Mage","Medic","Assasin",
			"Mighty Knight","Skeleton","Armor Skeleton","Boomer","Tanker","The Claw","The Rock","Red Murder","Devil canon","Death Ray","Spliter"};

		static GameObject headerMoney => indexBar.transform.Find("TxtMoney").gameObject;
		static GameObject headerStar => indexBar.transform.Find("TxtStar").gameObject;

		/// <summary>
		/// The shop chooser (ShopManager: buttons named Character, Skill and Base), the soldier screen
		/// (ShopCharacterManager with its upgrade bar and previews), the skill screen (UpgradeSkillManager)
		/// and the castle screen (UpgradeCastle).
		/// </summary>
		static void BuildShop()
		{
			var chooser = shop.Add<ShopManager>();
			foreach (string n in new[] { "Character", "Skill", "Base" }) Kit.Img(n, shop);
			chooser.btnHideOption = btnHideOption; chooser.barOption = barOption; chooser.barShop = shop; chooser.indexBar = indexBar;
			chooser.objCharacterShop = characterShop; chooser.objSkillShop = skillShop; chooser.objBaseShop = baseShop;

			BuildCharacterShop(characterShop[0]);
			BuildSkillShop(skillShop[0]);
			BuildBaseShop(baseShop[0]);
		}

		// ----- soldiers: a list entry per soldier (price or owned icon), and the upgrade bar -----
		static void BuildCharacterShop(GameObject screen)
		{
			var m = screen.Add<ShopCharacterManager>();
			GameObject list = Kit.UI("List", screen);
			GameObject[] entries = Kit.Many(21, i => Kit.Img(Soldiers[i], list, sprite: "Soldier_" + (i + 1), y: -i * 60));
			m.iconMoney = Kit.Many(21, i => Kit.Img("IconMoney", entries[i]));
			m.iconOwn = Kit.Many(21, i => Kit.Img("IconOwn", entries[i], false));
			m.iconSoldiers = Kit.Blanks("Soldier_", 21);

			// The upgrade bar slides in (Animator "Status" 1) and out (2); its AudioSource is the upgrade sound.
			GameObject bar = Popup("BarUpgrade", screen);
			CloseClip(bar, a => a.GetInteger("Status") == 2);
			bar.Add<AudioSource>();
			m.barUpgrade = bar;
			m.objAva = Kit.Img("Ava", bar);
			m.txtName = Text("Name", bar).GetComponent<Text>();
			m.txtMoney = Text("Money", bar).GetComponent<Text>();
			m.txtDame = Text("Dame", bar).GetComponent<Text>();
			m.txtHP = Text("HP", bar).GetComponent<Text>();
			m.txtSpeed = Text("Speed", bar).GetComponent<Text>();
			m.txtArmor = Text("Armor", bar).GetComponent<Text>();
			m.txtSkill = Text("Skill", bar).GetComponent<Text>();
			m.txtPoint = Text("Point", bar).GetComponent<Text>();
			m.btnBuy = Kit.Img("ButtonBuy", bar);
			m.btnUpgrade = Kit.Img("ButtonLevel", bar);
			m.chain = Kit.Img("Chain", bar);
			// Plus buttons 1 damage, 2 HP, 3 speed, 4 armor (UpgradeSkill's index); sprite 1 when points are left.
			m.iconPlus = Kit.Many(4, i => Kit.Img("Plus_" + (i + 1), bar));
			m.imgPlus = new[] { Kit.Blank("PlusOff"), Kit.Blank("PlusOn") };
			// Particle 0 the level-up, 1-4 the stat the point went to.
			m.arrParticles = Kit.Many(5, i => Kit.Img("Particle_" + i, bar, false));
			m.particleBuy = Kit.Img("ParticleBuy", bar, false);
			// The previews, in soldier order, each an Animator with its state bools.
			GameObject previews = Kit.UI("Preview", bar);
			m.CharacterAnimations = Kit.Many(21, i =>
			{
				GameObject g = Kit.Spr(Soldiers[i], previews, false, "Soldier_" + (i + 1));
				g.Add<Animator>(); g.Add<CharacterAnimationController>();
				return g;
			});

			m.txtTotalMoney = headerMoney;
			m.indexBar = indexBar;
			m.bgBlack = blackPopup; m.bgBlackBuyGold = blackPopup;
			m.BGBuyGold = barBuyGold;
			m.txtMoneyNeedToBuy = barBuyGold.transform.Find("MoneyNeed").gameObject;
		}

		// ----- skills: five icons with three level dots each, the chosen skill's panel -----
		static void BuildSkillShop(GameObject screen)
		{
			screen.Add<AudioSource>();
			var m = screen.Add<UpgradeSkillManager>();
			GameObject[] frames = Kit.Many(5, i => Kit.UI("SkillIcon_" + (i + 1), screen, x: i * 150));
			GameObject[] icons = Kit.Many(5, i => Kit.Img("Icon", frames[i], sprite: "SkillIcon_" + (i + 1) + "_0"));
			m.iconSkill_1 = icons[0]; m.iconSkill_2 = icons[1]; m.iconSkill_3 = icons[2]; m.iconSkill_4 = icons[3]; m.iconSkill_5 = icons[4];
			GameObject[][] dots = new GameObject[5][];
			for (int i = 0; i < 5; i++)
			{
				GameObject levels = Kit.UI("Levels", frames[i]);
				dots[i] = Kit.Many(3, k => Kit.Img("Level_" + (k + 1), levels, sprite: "LevelOff"));
			}
			m.levelSkill_1 = dots[0]; m.levelSkill_2 = dots[1]; m.levelSkill_3 = dots[2]; m.levelSkill_4 = dots[3]; m.levelSkill_5 = dots[4];
			m.SkillsName = Kit.Many(5, i => Text("Name", frames[i]));
			m.SkillsDame = Kit.Many(5, i => Text("Dame", frames[i]));
			m.SkillsTime = Kit.Many(5, i => Text("Time", frames[i]));
			// Icon sprites by level 0 (not learnt) to 3.
			Sprite[] Icons(int s) => new[] { 0, 1, 2, 3 }.Select(l => Kit.Blank("SkillIcon_" + s + "_" + l)).ToArray();
			m.arrSkillIcons_1 = Icons(1); m.arrSkillIcons_2 = Icons(2); m.arrSkillIcons_3 = Icons(3); m.arrSkillIcons_4 = Icons(4); m.arrSkillIcons_5 = Icons(5);
			m.spriteCurrentLevels = new[] { Kit.Blank("LevelOff"), Kit.Blank("LevelOn") };
			m.imgHaloCurrentSkill = Kit.Img("Halo", frames[0]);

			// The chosen skill's panel: its big icon, the info lines, the star cost and the upgrade button.
			GameObject panel = Kit.UI("SkillPanel", screen);
			m.IconStatus_3 = Kit.Img("IconStatus", panel);
			m.txtSkillInfo = Kit.Many(4, i => Text("Info_" + (i + 1), panel));
			m.iconStar = Kit.Img("IconStar", panel);
			m.txtStar = Text("StarCost", panel);
			m.btnUpgrade = Kit.Img("ButtonUpgradeSkill", panel);
			m.upgradeParticle = Kit.Img("UpgradeParticle", panel, false);
			m.BGNotEnough = Popup("NotEnoughStarBar", screen);
			CloseClip(m.BGNotEnough, a => !a.GetBool("Down"));
			Text("Message", m.BGNotEnough, "Not enough stars");
			m.bgBlack = blackPopup;
			m.indexBar = indexBar;
			m.txtMoney = headerMoney;
		}

		// ----- the castle: HP, PK and limit, now, next and cost -----
		static void BuildBaseShop(GameObject screen)
		{
			screen.Add<AudioSource>();
			var m = screen.Add<UpgradeCastle>();
			m.txtUserName = Text("UserName", screen);
			m.iconUser = Kit.Img("Avatar", screen);
			m.icons = Kit.Blanks("Ava_", 3);
			GameObject hp = Kit.UI("HP", screen), pk = Kit.UI("PK", screen), limit = Kit.UI("Limit", screen);
			m.txtCurHP = Text("Now", hp); m.txtNextHP = Text("Next", hp); m.txtMoneyHP = Text("Cost", hp);
			m.txtCurPK = Text("Now", pk); m.txtNextPK = Text("Next", pk); m.txtMoneyPK = Text("Cost", pk);
			m.txtCurLimit = Text("Now", limit); m.txtNextLimit = Text("Next", limit); m.txtMoneyLimit = Text("Cost", limit);
			m.btnHumanLimit = Kit.Img("ButtonUpgradeLimit", limit);
			m.iconNextLimit = Kit.Img("IconNext", limit);
			m.iconMoneyLimit = Kit.Img("IconMoney", limit);
			Kit.Img("ButtonUpgradeHP", hp); Kit.Img("ButtonUpgradePK", pk);
			m.upgradeParticle = Kit.Img("UpgradeParticle", screen, false);
			m.indexBar = indexBar;
			m.txtMoney = headerMoney; m.txtStar = headerStar; m.txtTotalMoney = headerMoney;
			m.txtMoneyNeedToBuy = barBuyGold.transform.Find("MoneyNeed").gameObject;
			m.BGBuyGold = barBuyGold; m.bgBlackBuyGold = blackPopup;
		}
	}
}
