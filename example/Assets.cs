using UnityEngine;

namespace Example
{
	/// <summary>The prefabs: built once, outside every scene, and only cloned by the scripts.</summary>
	public static partial class Assets
	{
		static GameObject gamePlayManager;

		/// <summary>The persistent GamePlayManager (tag GameManager) that RegisterController instantiates.</summary>
		public static GameObject GamePlayManager => gamePlayManager != null ? gamePlayManager : gamePlayManager = Prefab(MakeGamePlayManager);

		/// <summary>Builds a prefab with the life cycle held back, so nothing in it wakes.</summary>
		static GameObject Prefab(System.Func<GameObject> make)
		{
			GameObject g = null;
			Engine.Build(() => g = Engine.MakePrefab(make()));
			return g;
		}

		static GameObject MakeGamePlayManager()
		{
			GameObject g = Kit.Obj("GamePlayManager", tag: "GameManager");
			var m = g.Add<GamePlayManager>();
			m.arrSoldierSprites = Kit.Blanks("Soldier_", 21);
			m.arrSkillSprites = Kit.Blanks("Skill_", 15);
			m.imgLock = Kit.Blank("Lock");
			m.imgLockSkill = Kit.Blank("LockSkill");
			m.arrCharacters = MakeUnits();
			m.arrSkills = MakeSkills();
			return g;
		}

		public static void Reset() => gamePlayManager = null;
	}
}
