using UnityEngine;

namespace Example
{
	/// <summary>Scene 1: the battle.</summary>
	public static partial class BattleScene
	{
		public static void Build()
		{
			GameObject cam = Kit.Obj("Main Camera", tag: "MainCamera");
			cam.Add<Camera>();
		}
	}
}
