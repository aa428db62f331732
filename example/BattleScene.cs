using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Scene 1, "GamePlay": the battle. The map (BackGroundSpriteController: backgrounds, gold mines, rain),
	/// the two castles BG_1 (ours, "allyBase") and BG_2 ("enemyBase") with BaseStatus, the three lanes and
	/// their landing points, the enemy spawner, the slot buttons, the minimap, the pause bar, the result
	/// bars and the tutorial objects the battle scripts touch. Objects and inspector fields are the ones the
	/// scripts read; sprites are blank.
	/// Lanes run along y = 0.8 (top), -0.26 (mid) and -1.42 (bottom), the rows of the gold mines; our
	/// soldiers land at x = -3.04, the enemies come in at x = 22; the camera shows x from -6.8 to 6.8.
	/// </summary>
	public static partial class BattleScene
	{
		static readonly float[] laneY = { -1.42f, -0.26f, 0.8f };   // Bot, Mid, Top
		static readonly string[] laneName = { "Bot", "Mid", "Top" };

		public static void Build()
		{
			GameObject cam = Kit.Obj("Main Camera", tag: "MainCamera");
			cam.transform.position = new Vector3(0, 0, -10);
			cam.Add<Camera>();
			cam.Add<CameraSize>();
			GameObject canvas = Kit.UI("Canvas");
			GameObject music = Kit.Obj("BackgroundMusic");
			music.Add<AudioSource>();
			music.Add<BackgroundMusic>();
			GameObject timer = Kit.Obj("Timer");
			timer.Add<Timer>();

			// ----- the lanes: the bands a dragged soldier lights up, and where it lands -----
			float[] bandY = { -1.75f, -0.855f, 0.235f }, bandH = { 0.68f, 1.13f, 1.07f };
			GameObject[] landing = new GameObject[3], enemyStart = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				// Where the enemies come in, for the minimap's scale.
				enemyStart[i] = Kit.Obj("enemyLane" + laneName[i], x: 22f, y: laneY[i]);
				GameObject lane = Kit.Spr("Lane" + laneName[i], sprite: "Lane", y: bandY[i]);
				lane.GetComponent<SpriteRenderer>().enabled = false;
				Kit.Box(lane, 36f, bandH[i], 10.5f);
				// CharacterStatus lands a soldier at this point less (0.04, 0.33).
				landing[i] = Kit.Obj("posInstanceLane" + laneName[i], x: -3f, y: laneY[i] + 0.33f);
			}

			// ----- the map: backgrounds, gold mines, rain -----
			GameObject map = Kit.Obj("BackGround");
			var bgs = map.Add<BackGroundSpriteController>();
			bgs.particleRain = Kit.Obj("Rain", map);
			bgs.particleRain.Add<ParticleSystem>();
			bgs.BGs = Kit.Many(3, i => Kit.Spr("Ground_" + (i + 1), map, sprite: "Back", x: i * 10f));
			bgs.backs = Kit.Blanks("Back_", 6);
			bgs.arrGoldMines = Kit.Many(9, i =>
			{
				GameObject mine = Kit.Spr("GoldMine_" + (i + 1), map, false, "GoldMine", tag: "GoldMine");
				Kit.Box(mine, 1f, 0.5f);
				mine.Add<GoldMineController>().effect = Kit.Many(3, k => Assets.Effect("effectMineHit", mine, false));
				return mine;
			});

			// ----- the enemy spawner: each lane's spawn point is its anchor + (3, -0.3) -----
			GameObject spawner = Kit.Obj("InstanceEnemy");
			var ie = spawner.Add<InstanceEnemy>();
			ie.posBot = Kit.Obj("posBot", spawner, x: 19f, y: laneY[0] + 0.3f);
			ie.posMid = Kit.Obj("posMid", spawner, x: 19f, y: laneY[1] + 0.3f);
			ie.posTop = Kit.Obj("posTop", spawner, x: 19f, y: laneY[2] + 0.3f);
			ie.imgBot = Kit.Img("WarnBot", canvas, false);
			ie.imgMid = Kit.Img("WarnMid", canvas, false);
			ie.imgTop = Kit.Img("WarnTop", canvas, false);

			// ----- the slot buttons: pressing 1-6 spawns a soldier, 7-9 a skill, to drag (InstanceObject); Black_N is the cooldown -----
			GameObject slots = Kit.UI("Slots", canvas);
			GameObject[] buttons = Kit.Many(9, i => SlotButton(slots, i));
			var spawn = slots.Add<InstanceObject>();
			spawn.Blacks = buttons.Select(b => b.transform.Find("Black_" + b.name.Substring(5)).gameObject).ToArray();
			for (int i = 0; i < 9; i++)
			{
				float n = i;
				buttons[i].GetComponent<EventTrigger>().triggers.Add(new EventTrigger.Entry
					{ eventID = EventTriggerType.PointerDown, callback = i < 6 ? () => spawn.InstanceObjects(n) : () => spawn.InstanceSkills(n) });
			}

			// ----- the result bars -----
			GameObject black = Kit.Img("ImgBlack", canvas, false);
			GameObject victory = ResultBar("VictoryBar", canvas, black, spawner, "Victory");
			victory.Add<VictoryEffect>();
			Kit.Img("ButtonRate", victory);   // its button calls BG_2's BaseStatus.RateDialogPopUp
			GameObject lose = ResultBar("LoseBar", canvas, black, spawner, "Defeat");

			// ----- the castles -----
			BaseStatus ally = Castle("BG_1", "allyBase", -4.99f, 1.56f, canvas, timer, music, spawner, buttons, victory, lose);
			BaseStatus enemy = Castle("BG_2", "enemyBase", 24.99f, 0.63f, canvas, timer, music, spawner, buttons, victory, lose);
			// Each castle's enemyBase is the other one (the win goals read our castle's HP through it).
			ally.enemyBase = enemy.gameObject;
			enemy.enemyBase = ally.gameObject;

			// ----- the minimap: markers on rows -11.4 / 1.5 / 12 between node1 (our castle) and node2 -----
			GameObject mini = Kit.UI("MiniMap", canvas, y: 300f);
			var mm = mini.Add<MiniMapController>();
			mm.node1 = Kit.UI("Node1", mini, x: -100f);
			mm.node2 = Kit.UI("Node2", mini, x: 100f);
			mm.baseAllyBot = landing[0]; mm.baseAllyMid = landing[1]; mm.baseAllyTop = landing[2];
			mm.baseEnemyBot = enemyStart[0]; mm.baseEnemyMid = enemyStart[1]; mm.baseEnemyTop = enemyStart[2];
			mm.imgAllyNode = Kit.Blank("NodeAlly");
			mm.nodeAlly = Assets.Node("NodeAlly");
			mm.nodeEnemy = Assets.Node("NodeEnemy");

			// ----- pause -----
			GameObject pauseBar = Kit.Img("PauseBar", canvas, false);
			pauseBar.Add<PauseController>();
			Kit.Img("ButtonResume", pauseBar);   // calls PauseController.Resume
			GameObject pause = Kit.Img("ButtonPause", canvas);
			pause.Add<Button>();
			pause.Add<ButtonPauseController>().barPause = pauseBar;

			// ----- the tutorial's battle steps -----
			GameObject tutorial = Kit.UI("Tutorial", canvas);
			var tut = tutorial.Add<TutorialController>();
			tut.tutUIs = Kit.Many(25, i => i == 0 ? victory.transform.Find("ButtonQuit").gameObject
				: i == 1 ? lose.transform.Find("ButtonQuit").gameObject : Kit.Img("TutUI_" + i, tutorial, false));
			tut.finger = Kit.Img("Finger", tutorial, false);
			tut.barTut = Kit.Img("BarTut", tutorial, false);
			tut.fingerTouch = Kit.Img("FingerTouch", tutorial, false);
			// The battle's opening clip hands over to the tutorial's first battle step (it does nothing once the tutorial is done).
			tutorial.Add<Animator>().On(a => true, 1f, "TutorialGamePlay_1", loop: false);
		}

		/// <summary>Slot_N (N = i + 1): image, cost label, cooldown overlay Black_N; its event trigger is filled by the caller.</summary>
		static GameObject SlotButton(GameObject parent, int i)
		{
			string n = (i + 1).ToString();
			GameObject b = Kit.Img("Slot_" + n, parent, x: 100 + i * 120, y: 40);
			b.Add<Button>();
			b.Add<EventTrigger>();
			var d = b.Add<ButtonDisplayController>();
			d.slot = "Slot_" + n;
			d.txtResourseUse = Kit.Txt("Cost", b).GetComponent<Text>();
			GameObject black = Kit.Img("Black_" + n, b, false);
			black.Add<EffectiveController>();
			// The cooldown clip runs the slot's "Time" and then calls DisableWhenDone.
			black.Add<Animator>().On(a => true, Cooldown(i), "DisableWhenDone", loop: false);
			return b;
		}

		static float Cooldown(int i)
		{
			GamePlayManager m = GamePlayManager.instance;
			if (m == null || m.jsonSlotInfo == null) return 3f;
			float n = m.jsonSlotInfo["Slot_" + (i + 1)]["SoldierNumber"].f;
			if (n < 0) return 3f;
			JSONObject info = i < 6 ? m.jsonUser["CharacterInfo"][m.arrCharacters[(int)n].name] : m.jsonUser["SkillInfo"]["Skill_" + n];
			return info != null && info["Time"] != null ? info["Time"].f : 3f;
		}

		static GameObject ResultBar(string name, GameObject canvas, GameObject black, GameObject spawner, string title)
		{
			GameObject bar = Kit.Img(name, canvas, false);
			// The bar's drop-in clip ends by showing the interstitial ad.
			bar.Add<Animator>().On(a => !a.GetBool("Up"), 1f, "ShowInterAds", loop: false);
			var f = bar.Add<FinishGamePlay>();
			f.instanceEnemy = spawner;
			f.imgBlack = black;
			Kit.Txt("Title", bar, title);
			Kit.Img("ButtonReplay", bar);   // FinishGamePlay.ReplayThisMap
			Kit.Img("ButtonQuit", bar);     // FinishGamePlay.QuitThisMap
			return bar;
		}

		static BaseStatus Castle(string name, string tag, float x, float y, GameObject canvas, GameObject timer, GameObject music,
			GameObject spawner, GameObject[] buttons, GameObject victory, GameObject lose)
		{
			GameObject c = Kit.Spr(name, sprite: "Castle", x: x, y: y, tag: tag);
			c.Add<AudioSource>();
			c.Add<Background>();
			// The gate: the trigger the units find as the castle, across the three lanes (y -1.9 to 1.3).
			GameObject gate = Kit.Obj("Gate", c, tag: tag, x: tag == "allyBase" ? 0f : -1.74f, y: -0.31f - y);
			Kit.Box(gate, tag == "allyBase" ? 3f : 3.5f, 3.2f);
			var b = c.Add<BaseStatus>();
			string side = tag == "allyBase" ? "Ally" : "Enemy";
			b.timer = timer;
			b.back = music;
			b.instanceEnemys = spawner;
			b.buttonsSlot = buttons;
			b.effectVictory = victory;
			b.BarLose = lose;
			b.displayHP = Kit.Img("HP" + side, canvas);
			b.nameOfBase = Kit.Txt("Name" + side, canvas).GetComponent<Text>();
			b.spriteBase = new[] { Kit.Blank("Castle_60"), Kit.Blank("Castle_30") };
			b.effectSmoke = Kit.Many(6, i => Assets.Effect("ParticleBaseBlow", c, false));
			b.vetChem = Kit.Many(3, i => Assets.Effect("effectBaseDame", c, false, y: 0.6f - i * 1.1f));
			b.enemySomethings = new GameObject[0];
			b.imgEnemySomethings = new[] { Kit.Blank("Something_60"), Kit.Blank("Something_30") };
			return b;
		}
	}
}
