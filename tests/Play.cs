using System;
using System.IO;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Starts the game through the start's own host on a fresh prefs file and plays commands.</summary>
	public sealed class Play : IDisposable
	{
		public readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");
		public Host Host;
		public readonly StringWriter Out = new StringWriter();

		public Play Start()
		{
			Host = new Host(Prefs, Out);
			return this;
		}

		public Play Do(params string[] lines)
		{
			foreach (string l in lines)
			{
				Host.Run(l);
				// A script that throws fails the test, as an exception in Unity's console would show a fault.
				Assert.DoesNotContain("error:", Out.ToString());
			}
			return this;
		}

		public string Screen() => Host.Screenshot();

		/// <summary>Registers name with avatar, the way a new player does.</summary>
		public Play Register(string name = "Alice", string avatar = "Ava_2") => Do("tap", "wait 1", "type InputName " + name,
			"call MenuScene RegisterController.choseAvatar " + avatar, "call MenuScene RegisterController.CompleteRegisterUser", "wait 2");

		public JSONObject Save() => new JSONObject(UnityEngine.PlayerPrefs.GetString("UserInfo"), false);

		public void Dispose() => File.Delete(Prefs);
	}
}
