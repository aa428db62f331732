using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Scene 0, "Menu": the start screen (RegisterController) with its settings and info bars, the option
	/// bar (OptionManager) over the map, shop, bank and award screens, the top bar (IndexBarController with
	/// its Back button), the army bars (CharacterChoseController), the shop's soldier, skill and castle
	/// screens, the shared buy-gold bar, the profile slots (UserManager), the tutorial and the sound.
	/// Objects and inspector fields are the ones the scripts read, in the order they read them; sprites
	/// are blank. The screens are built in MenuScene.*.cs.
	/// </summary>
	public static partial class MenuScene
	{
		// What the screens share, set as Build goes.
		static GameObject canvas, menu, barOption, btnHideOption, indexBar, mapChose, shop, award, goldBuy;
		static GameObject barBuyGold, blackPopup, tutorial;
		static GameObject[] armyBars, characterShop, skillShop, baseShop;

		public static void Build()
		{
			GameObject cam = Kit.Obj("Main Camera", tag: "MainCamera");
			cam.Add<Camera>();
			canvas = Kit.UI("Canvas");
			var ads = Kit.Obj("AdMob").Add<AdMobController>();
			// AudioSource 0 plays the button sounds, AudioSource 1 the title music.
			GameObject sound = Kit.Obj("SoundController");
			sound.Add<AudioSource>(); sound.Add<AudioSource>().loop = true;
			sound.Add<SoundController>();

			// ----- the start screen -----
			menu = Kit.Img("MenuScene", canvas);
			GameObject register = Kit.Img("RegisterBar", menu);
			GameObject input = Kit.UI("InputName", register);
			input.Add<InputField>();
			GameObject ring = Kit.Img("AvatarRing", register);
			for (int i = 1; i <= 3; i++) Kit.Img("Ava_" + i, register, x: i * 100);
			Kit.Img("ButtonOK", register);
			Kit.Img("ButtonSetting", menu);
			Kit.Img("ButtonInfo", menu);
			// The dark backdrop holds the settings and info bars: CancelBar closes either by hiding it.
			GameObject black = Kit.Img("BgBlack", canvas, false);
			GameObject setting = Kit.Img("BarSetting", black, false);
			Kit.Img("Music", setting); Kit.Img("Sound", setting); Kit.Img("ButtonClose", setting);
			GameObject info = Kit.Img("BarInfo", black, false);
			info.Add<Animator>();
			Kit.Txt("Text", info, "Deploy soldiers on three lanes and destroy the enemy castle.");
			Kit.Img("ButtonClose", info);
			// The notice opens with "Down" true (its controller's default); DisablePopupNoti's false plays its close clip.
			GameObject noti = Kit.Img("NotiPopup", canvas, false);
			noti.Add<Animator>().Default("Down", true);
			CloseClip(noti, a => !a.GetBool("Down"));
			Kit.Txt("Message", noti, "Your name must have only letters, spaces and _");
			Kit.Img("ButtonOK", noti);
			GameObject black2 = Kit.Img("Black_2", canvas, false);
			GameObject effect = Kit.Img("EffectMove", canvas, false);

			// ----- the screens the option bar switches between, and the shop's three screens -----
			mapChose = Kit.Img("MapChoseScene", canvas, false);
			for (int i = 1; i <= 30; i++) Kit.Img("Map_" + i, mapChose, x: i * 40);
			GameObject mapInfo = Kit.Img("BarMapInfo", canvas, false);
			mapInfo.Add<Animator>();
			shop = Kit.Img("ShopScene", canvas, false);
			award = Kit.Img("AwardScene", canvas, false);
			goldBuy = Kit.Img("GoldBuyScene", canvas, false);
			characterShop = new[] { Kit.Img("CharacterShop", canvas, false), Kit.Img("CharacterBoard", canvas, false) };
			skillShop = new[] { Kit.Img("SkillShop", canvas, false) };
			baseShop = new[] { Kit.Img("BaseShop", canvas, false) };
			// The army bars: ArmyBar holds the slots, soldiers and skills, ArmyTopBar the controller (it is
			// switched on second, so the slots and lists are live when its OnEnable sorts them).
			armyBars = new[] { Kit.UI("ArmyBar", canvas, false), Kit.UI("ArmyTopBar", canvas, false) };

			// ----- the option bar and the top bar -----
			btnHideOption = Kit.Img("ButtonHideOption", canvas, false);
			barOption = Kit.UI("BarOption", canvas, false);
			barOption.Add<Animator>();
			var option = barOption.Add<OptionManager>();
			option.objMapChose = mapChose; option.objShop = shop; option.objAward = award; option.objGoldBuy = goldBuy; option.objMenu = menu;
			option.barOption = barOption;
			option.btnHideOption = btnHideOption;
			option.imgHideButton = new[] { Kit.Blank("OptionShown"), Kit.Blank("OptionHidden") };
			option.effect = Kit.Img("EffectOption", canvas, false);
			option.notiAward = Kit.Img("NotiAward", barOption, false);
			option.btnMenu = Kit.Img("ButtonMenu", barOption);
			option.btnMapchose = Kit.Img("ButtonMap", barOption);
			option.btnAward = Kit.Img("ButtonAward", barOption);
			option.btnUpgrade = Kit.Img("ButtonUpgrade", barOption);
			option.btnBank = Kit.Img("ButtonBank", barOption);
			option.barMapInfo = mapInfo;

			// Child 0 the screen's title, child 1 the Back button (OptionManager switches GetChild(1) on).
			indexBar = Kit.UI("IndexBar", canvas, false);
			option.indexBar = indexBar;
			var index = indexBar.Add<IndexBarController>();
			index.objNameCurrentScene = Kit.Img("NameScene", indexBar);
			GameObject back = Kit.Img("ButtonBack", indexBar);
			index.arrSpriteName = new[] { Kit.Blank("TitleAward"), Kit.Blank("TitleCharacter"), Kit.Blank("TitleSkill"), Kit.Blank("TitleBase"), Kit.Blank("TitleBank") };
			index.txtMoney = Kit.Txt("TxtMoney", indexBar).GetComponent<Text>();
			index.txtStar = Kit.Txt("TxtStar", indexBar).GetComponent<Text>();
			var backButton = back.Add<BackButtonController>();
			Kit.Set(backButton, "arrChoseCharacterBar", armyBars);
			backButton.objAward = award; backButton.objMap = mapChose; backButton.objBank = goldBuy; backButton.shopChose = shop;
			backButton.optionBar = barOption; backButton.btnHide = btnHideOption;
			backButton.objCharacter = characterShop; backButton.objSkill = skillShop; backButton.objBase = baseShop;

			// ----- the popups the screens share: the dark backdrop and the buy-gold bar -----
			blackPopup = Kit.Img("BlackPopup", canvas, false);
			barBuyGold = Kit.Img("BarBuyGold", canvas, false);
			barBuyGold.Add<Animator>();
			CloseClip(barBuyGold, BarStatusClosed);
			Kit.Txt("MoneyNeed", barBuyGold);
			Kit.Img("ButtonBuyGold", barBuyGold); Kit.Img("ButtonCancel", barBuyGold);
			var buyBar = barBuyGold.Add<BarBuyGoldController>();
			buyBar.objFightBars = armyBars; buyBar.BGBlack = blackPopup; buyBar.indexBar = indexBar; buyBar.objBank = goldBuy;
			buyBar.BGCharacterUpgrade = characterShop; buyBar.BGCastle = baseShop[0]; buyBar.backButtoninIndexBar = backButton;

			// ----- the tutorial (its finger points at tutUIs) -----
			tutorial = Kit.UI("Tutorial", canvas);
			var tut = tutorial.Add<TutorialController>();
			tut.tutUIs = Kit.Many(25, i => Kit.Img("TutUI_" + i, tutorial, false));
			tut.finger = Kit.Img("Finger", tutorial, false);
			tut.barTut = Kit.Img("BarTut", tutorial, false);
			tut.fingerTouch = Kit.Img("FingerTouch", tutorial, false);

			BuildShop();
			BuildArmy();
			BuildAwards();
			BuildBank();

			// ----- the start screen's controller -----
			var reg = menu.Add<RegisterController>();
			menu.Add<Animator>();
			reg.objectgameplaymanager = Assets.GamePlayManager;
			reg.inputField = input.GetComponent<InputField>();
			reg.avatarRing = ring.GetComponent<Image>();
			reg.barOption = barOption;
			reg.objMapchoseScene = mapChose;
			reg.objMenuScene = menu;
			reg.effect = effect;
			reg.arrChoseCharacterBars = armyBars;
			reg.bgInfo = info; reg.bgSetting = setting; reg.bgBlack = black; reg.bgNoti = noti; reg.black_2 = black2;
			Kit.Set(reg, "ads", ads);

			// ----- the profile slots -----
			var users = Kit.UI("Profiles", menu).Add<UserManager>();
			users.spriteAva = Kit.Blanks("Ava_", 3);
			users.objAva = Kit.Many(3, i => Kit.Img("SlotAva_" + (i + 1), users.gameObject));
			users.txtUserName = Kit.Many(3, i => Kit.Txt("SlotName_" + (i + 1), users.gameObject));
			users.noName = Kit.Many(3, i => Kit.Img("SlotEmpty_" + (i + 1), users.gameObject));
		}

		/// <summary>A popup that slides in and out through its Animator.</summary>
		static GameObject Popup(string name, GameObject parent = null)
		{
			GameObject g = Kit.Img(name, parent ?? canvas, false);
			g.Add<Animator>();
			return g;
		}

		/// <summary>The bar's close clip, played while closed holds: at its end (ClosingBar) the bar leaves the screen.</summary>
		static void CloseClip(GameObject bar, System.Func<Animator, bool> closed)
		{
			bar.Add<ClosingBar>();
			bar.GetComponent<Animator>().On(closed, 0.5f, "CloseClipEnd", loop: false);
		}

		/// <summary>"BarStatus" 1 opens a bar, 2 closes it.</summary>
		static bool BarStatusClosed(Animator a) => a.GetInteger("BarStatus") == 2;

		static GameObject Text(string name, GameObject parent, string text = "") => Kit.Txt(name, parent, text);
	}
}
