using UnityEngine;

namespace Example
{
	/// <summary>The build settings: scene 0 is the menu, scene 1 the battle.</summary>
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene(0, "Menu", MenuScene.Build);
			Engine.RegisterScene(1, "GamePlay", BattleScene.Build);
		}
	}
}
