using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class MenuScene
	{
		/// <summary>
		/// The army screen (CharacterChoseController on ArmyTopBar): slot buttons btnCharacter_1..6 and
		/// btnSkill_1..3, each the first child of its frame; the owned soldiers, a frame per soldier named by
		/// it (in the controller's soldier order) holding a button named by the soldier's number ("1" is
		/// SwordMan); the learnt skills, frames Skill_1..5 holding a button named by the skill's number;
		/// the unlock, not-enough-soldiers and not-chosen popups; Fight and Back.
		/// </summary>
		static void BuildArmy()
		{
			GameObject army = armyBars[0], top = armyBars[1];

			GameObject slots = Kit.UI("Slots", army);
			GameObject[] framesSlots = Kit.Many(6, i => Kit.UI("SlotFrame_" + (i + 1), slots, x: i * 110));
			GameObject[] characterSlots = Kit.Many(6, i => Kit.Img("btnCharacter_" + (i + 1), framesSlots[i]));
			GameObject[] framesSkillSlots = Kit.Many(3, i => Kit.UI("SkillSlotFrame_" + (i + 1), slots, x: 700 + i * 110));
			GameObject[] skillSlots = Kit.Many(3, i => Kit.Img("btnSkill_" + (i + 1), framesSkillSlots[i]));
			foreach (GameObject s in characterSlots) s.Add<UnlockCharacterSlots>();
			foreach (GameObject s in skillSlots) s.Add<UnlockCharacterSlots>();

			GameObject soldiers = Kit.UI("Soldiers", army);
			GameObject[] frames = Kit.Many(21, i => Kit.UI(Soldiers[i], soldiers, x: (i % 7) * 120, y: -100 - (i / 7) * 120));
			// A soldier's button shows the same sprite GamePlayManager gives its slot (Soldier_1 is index 0).
			GameObject[] characters = Kit.Many(21, i => Kit.Img(i.ToString(), frames[i], sprite: "Soldier_" + (i + 1)));
			Text[] minerals = Kit.Many(21, i => Text("Gold", frames[i])).Map(g => g.GetComponent<Text>());

			GameObject skills = Kit.UI("Skills", army);
			GameObject[] framesSkill = Kit.Many(5, i => Kit.UI("Skill_" + (i + 1), skills, x: i * 120, y: -500));
			GameObject[] skillButtons = Kit.Many(5, i => Kit.Img((i + 1).ToString(), framesSkill[i]));
			Text[] manas = Kit.Many(5, i => Text("Mana", framesSkill[i])).Map(g => g.GetComponent<Text>());
			// Three level icons per skill: iconLevels[skill * 3 + level - 1].
			GameObject[] levels = new GameObject[15];
			for (int i = 0; i < 15; i++) levels[i] = Kit.Img("Level_" + (i % 3 + 1), framesSkill[i / 3]);

			var c = top.Add<CharacterChoseController>();
			c.FramesSlots = framesSlots; c.arrCharacterSlots = characterSlots;
			c.FramesSkillSlots = framesSkillSlots; c.arrSkillSlots = skillSlots;
			c.Frames = frames; c.characters = characters; c.txtMinerals = minerals;
			c.FramesSkill = framesSkill; c.skills = skillButtons; c.txtManas = manas; c.iconLevels = levels;
			c.strSkillsInfo = Kit.Many(5, i => Text("Info", framesSkill[i]));
			c.strSkillsDame = Kit.Many(5, i => Text("Dame", framesSkill[i]));
			c.strSkillsTime = Kit.Many(5, i => Text("Time", framesSkill[i]));
			c.barOption = barOption; c.objMapchose = mapChose; c.objFightBars = armyBars;
			c.txtTotalMoney = Text("TxtMoney", top);
			c.txtStar = Text("TxtStar", top);
			c.btnFight = Kit.Img("ButtonFight", top);
			c.btnFight.Add<Animator>();
			Kit.Img("ButtonBackToMap", top);
			c.indexBar = indexBar; c.objBank = goldBuy;
			c.black = Kit.Blank("Black");
			c.BGBlack = blackPopup;
			c.BGUnlockCharacter = Popup("UnlockSlotBar");
			CloseClip(c.BGUnlockCharacter, BarStatusClosed);
			c.txtMoneyToUnlock = Text("Message", c.BGUnlockCharacter);
			Kit.Img("ButtonUnlock", c.BGUnlockCharacter); Kit.Img("ButtonCancel", c.BGUnlockCharacter);
			c.BGSoldier = Popup("NotEnoughSoldierBar");
			CloseClip(c.BGSoldier, BarStatusClosed);
			Text("Message", c.BGSoldier, "Buy more soldiers or skills first");
			c.BGNotChose = Popup("NotChosenBar");
			CloseClip(c.BGNotChose, BarStatusClosed);
			Text("Message", c.BGNotChose, "Fill every slot first");
			c.BarBuyGold = barBuyGold;
			c.txtMoneyBuyIn = barBuyGold.transform.Find("MoneyNeed").gameObject;
			c.effectLoadingScene = Kit.Img("EffectLoading", canvas, false);
			c.tut = tutorial;
		}
	}

	static class ArrayExt
	{
		public static R[] Map<T, R>(this T[] a, System.Func<T, R> f) => System.Array.ConvertAll(a, x => f(x));
	}
}
