using System;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The battle's prefabs: the 21 units of GamePlayManager.arrCharacters and the 15 skill prefabs of
	/// arrSkills, with the children, components and inspector fields their scripts look up, and the
	/// animation events their clips carry (the private Attack and Dead the units' code never calls).
	/// </summary>
	public static partial class Assets
	{
		/// <summary>The units in CharacterChoseController's order; each is named after its key in "CharacterInfo"/"EnemyInfo".</summary>
		public static readonly string[] UnitNames = { "Farmer", "SwordMan", "Spearman", "Shielder", "Gunner", "Knight", "Thunder", "Mage", "Medic", "Assasin",
			"Mighty Knight", "Skeleton", "Armor Skeleton", "Boomer", "Tanker", "The Claw", "The Rock", "Red Murder", "Devil canon", "Death Ray", "Spliter" };

		/// <summary>Per unit: its controller, the width of its "range" trigger, and the CharacterStatus chances set in the inspector.</summary>
		static readonly (Type controller, float range, float block, float moreDame, float stun, float slow)[] unitKinds =
		{
			(typeof(FarmerController), 1.6f, 0, 0, 0, 0),
			(typeof(SwordManController), 1.6f, 0, 0, 0, 0),
			(typeof(SpearManController), 1.6f, 0, 10, 0, 0),
			(typeof(ShielderController), 1.6f, 0, 0, 10, 0),
			(typeof(GunnerController), 3f, 0, 0, 0, 0),
			(typeof(KnightController), 1.6f, 30, 0, 0, 0),
			(typeof(KnightController), 1.6f, 0, 0, 0, 0),          // Thunder: its mana per kill is CharacterControllerManager's, by name
			(typeof(MageController), 3f, 0, 0, 0, 0),
			(typeof(MedicController), 2.5f, 0, 0, 0, 0),
			(typeof(AssassinController), 1.6f, 0, 0, 0, 0),
			(typeof(MightyKnightController), 1.6f, 0, 0, 0, 25),
			(typeof(SkeletonController), 1.6f, 0, 0, 0, 0),
			(typeof(ArmorSkeletonController), 1.6f, 10, 0, 0, 0),
			(typeof(BoomerController), 1.2f, 0, 0, 0, 0),
			(typeof(ArmorSkeletonController), 1.6f, 20, 0, 0, 0),  // Tanker: 20% evade
			(typeof(SkeletonController), 1.6f, 0, 0, 0, 0),        // The Claw
			(typeof(SpliterController), 1.6f, 0, 0, 0, 0),         // The Rock
			(typeof(RedMurderController), 2.5f, 0, 0, 0, 0),
			(typeof(DevilCanonController), 3.5f, 0, 0, 0, 0),
			(typeof(DeathRayController), 3f, 0, 0, 0, 0),
			(typeof(SpliterController), 1.6f, 0, 0, 0, 0),
		};

		/// <summary>The states whose clips call the scripts: attack hits halfway through each swing (each unit's clip has its own length), death ends after 1 s.</summary>
		static readonly Func<Animator, bool> attacking = a => a.GetBool("isAttack");
		static readonly Func<Animator, bool> dying = a => a.GetBool("isDead");

		static GameObject[] MakeUnits()
		{
			GameObject blood = Prefab(() =>
			{
				GameObject g = Kit.Obj("effectBlood");
				g.Add<DelayDisable>();
				GameObject t = Kit.Obj("Number", g);
				t.Add<MeshRenderer>(); t.Add<tk2dTextMesh>();
				return g;
			});
			GameObject dame = Prefab(() => Effect("effectDame"));
			GameObject magic = Prefab(() => Effect("effectMagic"));
			GameObject healing = Prefab(() => Effect("effectHealing"));
			GameObject explosion = Prefab(() => { GameObject g = Effect("effectExplosion"); g.Add<ParticleSystem>(); return g; });
			return UnitNames.Select((n, i) => Prefab(() => MakeUnit(n, unitKinds[i], 0.8f + 0.05f * i, blood, dame, magic, healing, explosion))).ToArray();
		}

		/// <summary>A passing effect: a sprite that hides itself after a moment (DelayDisable).</summary>
		public static GameObject Effect(string name, GameObject parent = null, bool active = true, float y = 0)
		{
			GameObject g = Kit.Obj(name, parent, active, y: y);
			g.Add<DelayDisable>();
			Kit.Spr("Sprite", g, sprite: name);
			return g;
		}

		static GameObject MakeUnit(string name, (Type controller, float range, float block, float moreDame, float stun, float slow) kind, float swing,
			GameObject blood, GameObject dame, GameObject magic, GameObject healing, GameObject explosion)
		{
			GameObject u = Kit.Obj(name);
			u.Add<Rigidbody2D>();
			Kit.Box(u, 0.5f, 0.5f);
			u.Add<AudioSource>();   // attack
			u.Add<AudioSource>();   // death
			Animator anim = u.Add<Animator>();

			// The body: "than" holds the parts CharacterStatus sorts by lane.
			GameObject than = Kit.Obj("than", u);
			GameObject[] parts = { Kit.Spr("body", than, sprite: name + "_body"), Kit.Spr("head", than, sprite: name + "_head"), Kit.Spr("weapon", than, sprite: name + "_weapon") };
			if (name == "Skeleton") parts[0].Add<SkeletonCatchCamera>();
			GameObject range = Kit.Obj("range", u);
			Kit.Box(range, kind.range, 0.3f);
			GameObject detect = Kit.Obj("detectSkill", u);
			detect.layer = DetectSkillLayer;
			Kit.Box(detect, 0.5f, 0.5f);
			detect.Add<CharacterDetectSkill>();
			GameObject bar = Kit.Obj("health bar_0", u, y: 0.9f);
			GameObject hp = Kit.Spr("bar", bar, sprite: "HealthBar");
			GameObject stun = Kit.Obj("effectStun", u, false, y: 0.8f);
			Kit.Spr("stars", stun, sprite: "Stun");

			var st = u.Add<CharacterStatus>();
			st.healthBar = hp;
			st.effectBlood = blood;
			st.effectDame = dame;
			st.effectStun = stun;
			st.arrBodyParts = parts;
			st.fBlockingPercent = kind.block; st.fMoreDamePercent = kind.moreDame; st.fStunPercent = kind.stun; st.fSlowPercent = kind.slow;

			var c = (MonoBehaviour)u.AddComponent(kind.controller);
			switch (c)
			{
				case FarmerController f: f.arrBodyParts = parts; break;
				case MageController m: m.effect = magic; break;
				case MedicController m: m.effect = magic; m.effectHealing = healing; break;
				case DevilCanonController d: d.explosion = explosion; break;
				case DeathRayController d: d.laze = Effect("laze", u, false); break;
				case BoomerController _:
					range.Add<BoomerAddEnemy>();
					// The look-ahead trigger, on its own body so its contacts stay its own.
					GameObject ahead = Kit.Obj("lookAhead", u);
					ahead.Add<Rigidbody2D>();
					Kit.Box(ahead, 4f, 0.3f);
					ahead.Add<Boomer_2_Controller>();
					break;
			}

			// Animation events: the death clip calls Dead; the attack clip calls Attack (a Boomer's blast is in its death clip).
			if (c is BoomerController) anim.On(dying, 0.3f, "Attack", loop: false).On(dying, 0.8f, "Dead", loop: false);
			else anim.On(dying, 1f, "Dead", loop: false).On(attacking, swing / 2, "Attack", length: swing);
			return u;
		}

		// ----- skills -----
		/// <summary>
		/// The layers of the project's collision matrix (Host): a skill zone meets only a unit's detectSkill, so a
		/// unit's body, range and detectSkill, all on its one Rigidbody2D, do not each hand it the zone.
		/// </summary>
		public const int SkillLayer = 8, DetectSkillLayer = 9;

		/// <summary>
		/// arrSkills: five skills of three levels each, at (skill - 1) * 3 + level - 1, the index
		/// CharacterChoseController and ButtonDisplayController use for the skill sprites. Each level is
		/// its own prefab; its damage (DameOfSkill) and PK cost are the level's.
		/// </summary>
		static readonly (Type controller, string tag, float dame, float pk)[] skillKinds =
		{
			(typeof(SkillController_1_1_1), "thunder", 200, 80),   // Skill_1 Thunder
			(typeof(SkillController_2_1_1), "hold", 100, 50),      // Skill_2 Zyra: vines hold and stun
			(typeof(SkillController_1_1_3), "healing", 400, 70),   // Skill_3 Heal
			(typeof(SkillController_2_1_2), "hypnosis", 500, 100), // Skill_4 Hypnosis
			(typeof(SkillController_1_1_2), "varus", 600, 150),    // Skill_5 Varus
		};

		static GameObject[] MakeSkills() =>
			Enumerable.Range(0, 15).Select(i => Prefab(() => MakeSkill(i / 3 + 1, i % 3 + 1))).ToArray();

		static GameObject MakeSkill(int skill, int level)
		{
			var (controller, tag, baseDame, pk) = skillKinds[skill - 1];
			float dame = baseDame + 100 * (level - 1);
			GameObject s = Kit.Obj("Skill_" + skill + "_" + level);
			GameObject ring = Kit.Spr("imgRing", s, sprite: "SkillRing");
			var c = (MonoBehaviour)s.AddComponent(controller);
			Kit.Set(c, "pkuse", pk);
			if (controller == typeof(SkillController_2_1_1) || controller == typeof(SkillController_2_1_2))
			{
				// The ring finds the enemies inside it; the effect dropped on each of them carries the skill.
				GameObject detector = Kit.Obj("Detector", s, false);
				Kit.Box(detector, 3f, 2.5f);
				var d = detector.Add<DetectEnemyInRange>();
				d.ringDisplaySkill = Kit.Many(3, k => Kit.Obj("Point_" + (k + 1), detector, x: (k - 1) * 1f));
				GameObject effect = Prefab(() =>
				{
					GameObject e = Effect("EffectSkill_" + skill, active: true);
					e.tag = tag; Kit.Box(e, 0.6f, 0.6f); e.Add<DameOfSkill>().Dame = dame;
					return e;
				});
				SetSkill(c, effect, detector, ring);
			}
			else
			{
				// The zone that lands with the skill carries it; the effects only show it.
				GameObject zone = Kit.Obj("detectSoldier", s, false, tag);
				zone.layer = SkillLayer;
				Kit.Box(zone, 3f, 2.5f);
				zone.Add<DameOfSkill>().Dame = dame;
				GameObject effect = Prefab(() => Effect(skill == 1 ? "effectThunderShoot" : "EffectSkill_" + skill));
				SetSkill(c, effect, zone, ring);
			}
			return s;
		}

		static void SetSkill(MonoBehaviour c, GameObject effect, GameObject detector, GameObject ring)
		{
			Kit.Set(c, "effect", effect);
			Kit.Set(c, c is SkillController_2_1_1 || c is SkillController_2_1_2 ? "Detector" : "detectSoldier", detector);
			Kit.Set(c, "imgRing", ring);
		}

		// ----- minimap markers -----
		/// <summary>A minimap marker prefab (MiniMapController.nodeAlly / nodeEnemy).</summary>
		public static GameObject Node(string name) => Prefab(() =>
		{
			GameObject n = Kit.Spr(name);
			n.Add<NodeController>();
			return n;
		});
	}
}
