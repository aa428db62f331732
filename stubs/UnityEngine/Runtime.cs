// Stand-in for the Unity engine's runtime services: Time, Input (touches, mouse button 0, keys, set by the
// host), Screen, Camera with ScreenToWorldPoint, Application.LoadLevel, PlayerPrefs kept in a file, Debug,
// Handheld.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		internal static void Reset() { time = 0; deltaTime = 0; unscaledTime = 0; frameCount = 0; }
		internal static void Advance(float dt)
		{
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			frameCount++;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape, Return, Space, Backspace }

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static bool mouseHeld, mouseDown, mouseUp;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int i) => touches[i];
		/// <summary>
		/// Only button 0 is tracked, and any other button reads as not pressed. Unity also reports
		/// the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int b) => b == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int b) => b == 0 && mouseDown;
		public static bool GetMouseButtonUp(int b) => b == 0 && mouseUp;
		public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);

		// ----- host side: what a finger or the mouse does, in screen pixels -----
		public static void Press(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			mouseHeld = true; mouseDown = true;
			touches.Clear();
			touches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
		}
		public static void Move(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			if (mouseHeld) { touches.Clear(); touches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Moved }); }
		}
		public static void Release()
		{
			if (!mouseHeld) return;
			mouseHeld = false; mouseUp = true;
			touches.Clear();
			touches.Add(new Touch { position = mousePosition, phase = TouchPhase.Ended });
		}
		public static void KeyDown(KeyCode k) => keysDown.Add(k);

		internal static void EndFrame()
		{
			mouseDown = false; mouseUp = false; keysDown.Clear();
			for (int i = touches.Count - 1; i >= 0; i--)
			{
				Touch t = touches[i];
				if (t.phase == TouchPhase.Ended) touches.RemoveAt(i);
				else { t.phase = TouchPhase.Stationary; touches[i] = t; }
			}
		}
		internal static void Reset() { touches.Clear(); mouseHeld = mouseDown = mouseUp = false; keysDown.Clear(); mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// This always maps as an unrotated orthographic camera, ignoring the orthographic flag
			// and the rotation. With a 1280x720 screen and size 5, unit is 10/720 ≈ 0.0139, so
			// pixel (640, 360) lands on the camera's own x and y.
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / unit + Screen.width / 2f, (w.y - c.y) / unit + Screen.height / 2f, w.z - c.z);
		}
		internal bool Sees(Vector3 w)
		{
			Vector3 s = WorldToScreenPoint(w);
			return s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
		}
	}

	public static class Application
	{
		public static string loadedLevelName => Engine.SceneName;
		public static int loadedLevel => Engine.SceneIndex;
		// The level is built at the start of the next frame, as Unity loads it after the current one.
		public static void LoadLevel(int index) => Engine.RequestScene(index);
		/// <summary>
		/// Does nothing here, whereas Unity closes the player outside the editor.
		/// </summary>
		public static void Quit() { }
		/// <summary>
		/// Only logs the address, whereas Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	/// <summary>Saved key/values; kept in the JSON file PlayerPrefs.FilePath (a host setting) so a second start sees them.</summary>
	public static class PlayerPrefs
	{
		public static string FilePath;
		static Dictionary<string, JsonElement> values;

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values != null) return values;
				values = FilePath != null && File.Exists(FilePath)
					? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
					: new Dictionary<string, JsonElement>();
				return values;
			}
		}
		/// <summary>Drops what is in memory, so the next read loads FilePath again.</summary>
		public static void Reload() => values = null;

		static void Set(string key, object v)
		{
			Values[key] = JsonSerializer.SerializeToElement(v);
			// Each change is written to the file at once. Unity writes PlayerPrefs to disk only on
			// Save or when the application quits.
			Save();
		}
		public static void Save()
		{
			if (FilePath != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
		}
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetString(string key, string v) => Set(key, v);
		public static void SetInt(string key, int v) => Set(key, v);
		public static void SetFloat(string key, float v) => Set(key, v);
		public static string GetString(string key, string def = "") =>
			Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : def;
		public static int GetInt(string key, int def = 0) =>
			Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : def;
		public static float GetFloat(string key, float def = 0f) =>
			Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : def;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.LogSink?.Invoke(message?.ToString());
		public static void LogWarning(object message) => Log(message);
		public static void LogError(object message) => Log(message);
	}

	public static class Handheld
	{
		public static int vibrations;
		/// <summary>
		/// Only counts calls, whereas Unity vibrates the device.
		/// </summary>
		public static void Vibrate() => vibrations++;
	}
}
