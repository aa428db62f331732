using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Scene 0, "Menu": the start screen (RegisterController), the option bar with the map, shop, bank and
	/// award screens (OptionManager), the army bars, the profile slots (UserManager) and the tutorial.
	/// Objects and inspector fields are the ones the scripts read; sprites are blank.
	/// </summary>
	public static partial class MenuScene
	{
		public static void Build()
		{
			GameObject cam = Kit.Obj("Main Camera", tag: "MainCamera");
			cam.Add<Camera>();
			GameObject canvas = Kit.UI("Canvas");
			var ads = Kit.Obj("AdMob").Add<AdMobController>();
			GameObject sound = Kit.Obj("SoundController");
			sound.Add<AudioSource>(); sound.Add<AudioSource>();
			sound.Add<SoundController>();

			// ----- the start screen -----
			GameObject menu = Kit.Img("MenuScene", canvas);
			GameObject black = Kit.Img("BgBlack", canvas, false);
			GameObject register = Kit.Img("RegisterBar", menu);
			GameObject input = Kit.UI("InputName", register);
			input.Add<InputField>();
			GameObject ring = Kit.Img("AvatarRing", register);
			for (int i = 1; i <= 3; i++) Kit.Img("Ava_" + i, register, x: i * 100);
			Kit.Img("ButtonOK", register);
			GameObject noti = Kit.Img("NotiPopup", canvas, false);
			noti.Add<Animator>();
			Kit.Txt("Message", noti, "Your name must have only letters, spaces and _");
			GameObject black2 = Kit.Img("Black_2", canvas, false);
			GameObject info = Kit.Img("BarInfo", canvas, false);
			info.Add<Animator>();
			GameObject setting = Kit.Img("BarSetting", canvas, false);
			GameObject effect = Kit.Img("EffectMove", canvas, false);

			// ----- the option bar and its screens -----
			GameObject mapChose = Kit.Img("MapChoseScene", canvas, false);
			GameObject shop = Kit.Img("ShopScene", canvas, false);
			GameObject award = Kit.Img("AwardScene", canvas, false);
			GameObject goldBuy = Kit.Img("GoldBuyScene", canvas, false);
			GameObject barOption = Kit.UI("BarOption", canvas, false);
			barOption.Add<Animator>();
			var option = barOption.Add<OptionManager>();
			option.objMapChose = mapChose; option.objShop = shop; option.objAward = award; option.objGoldBuy = goldBuy; option.objMenu = menu;
			option.barOption = barOption;
			option.btnHideOption = Kit.Img("ButtonHideOption", barOption);
			option.imgHideButton = new[] { Kit.Blank("Shown"), Kit.Blank("Hidden") };
			option.effect = Kit.Img("EffectOption", canvas, false);
			option.notiAward = Kit.Img("NotiAward", barOption, false);
			option.btnMenu = Kit.Img("ButtonMenu", barOption);
			option.btnMapchose = Kit.Img("ButtonMap", barOption);
			option.btnAward = Kit.Img("ButtonAward", barOption);
			option.btnUpgrade = Kit.Img("ButtonUpgrade", barOption);
			option.btnBank = Kit.Img("ButtonBank", barOption);
			GameObject mapInfo = Kit.Img("BarMapInfo", canvas, false);
			mapInfo.Add<Animator>();
			option.barMapInfo = mapInfo;
			GameObject indexBar = Kit.UI("IndexBar", canvas, false);
			Kit.Img("NameScene", indexBar);
			Kit.Img("ButtonBack", indexBar, false);
			option.indexBar = indexBar;

			// ----- the army bars (opened on replay) -----
			GameObject[] armyBars = { Kit.UI("ChoseCharacterBar", canvas, false), Kit.UI("ChoseSkillBar", canvas, false) };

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
			Set(reg, "ads", ads);

			// ----- the profile slots -----
			var users = Kit.UI("Profiles", menu).Add<UserManager>();
			users.spriteAva = Kit.Blanks("Ava_", 3);
			users.objAva = Kit.Many(3, i => Kit.Img("SlotAva_" + (i + 1), users.gameObject));
			users.txtUserName = Kit.Many(3, i => Kit.Txt("SlotName_" + (i + 1), users.gameObject));
			users.noName = Kit.Many(3, i => Kit.Img("SlotEmpty_" + (i + 1), users.gameObject));

			// ----- the tutorial -----
			GameObject tutorial = Kit.UI("Tutorial", canvas);
			var tut = tutorial.Add<TutorialController>();
			tut.tutUIs = Kit.Many(25, i => Kit.Img("TutUI_" + i, tutorial, false));
			tut.finger = Kit.Img("Finger", tutorial, false);
			tut.barTut = Kit.Img("BarTut", tutorial, false);
			tut.fingerTouch = Kit.Img("FingerTouch", tutorial, false);
		}

		/// <summary>Fills a private [SerializeField] inspector field.</summary>
		public static void Set(object target, string field, object value) =>
			target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
				.SetValue(target, value);
	}
}
