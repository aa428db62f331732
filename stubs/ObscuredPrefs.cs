// Stand-in for the asset-store anti-cheat ObscuredPrefs: the same calls straight over UnityEngine.PlayerPrefs, with no obfuscation.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>Protected preferences, kept here as plain PlayerPrefs entries under the same keys.</summary>
	public static class ObscuredPrefs
	{
		public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static string GetString(string key) { return PlayerPrefs.GetString(key); }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
	}
}
