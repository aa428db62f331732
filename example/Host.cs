/*
 * Starts a session and turns one typed command line at a time into input, calls or output. The
 * constructor resets the engine and prefab cache, seeds UnityEngine.Random, points PlayerPrefs at
 * the given file, registers the scenes and loads scene 0. Run hands a line to RunCommand, then
 * prints and clears whatever Engine.Errors collected. Most commands end with Engine.Step, so the
 * scripts react before the next line. Call reaches components by reflection, and Screenshot lists
 * the visible text and then the visible images.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Does the engine host's part: starts the player on scene 0 and turns the typed commands into what a
	/// player's touches and the scene's buttons do. Output goes to Out.
	/// </summary>
	public class Host
	{
		public TextWriter Out;

		public Host(string prefsFile, TextWriter output, int seed = 1)
		{
			Out = output;
			Engine.Reset();
			// A System.Random with a fixed seed gives the same sequence each run, so replaying the
			// same commands with the same seed repeats the battle.
			UnityEngine.Random.Source = new System.Random(seed);
			PlayerPrefs.FilePath = prefsFile;
			PlayerPrefs.Reload();
			Engine.LogSink = s => { };
			Assets.Reset();
			Scenes.Register();
			// Layer 8 skips layer 0, so a skill zone does not meet unit bodies or ranges.
			Physics2D.IgnoreLayerCollision(Assets.SkillLayer, 0);   // the layer collision matrix: skill zones pass the Default layer (bodies, ranges)
			Engine.LoadScene(0);
			Engine.Step();
		}

		/// <summary>Runs one command line, then prints what the scripts threw meanwhile.</summary>
		public void Run(string line)
		{
			RunCommand(line);
			foreach (string e in Engine.Errors) Out.WriteLine("error: " + e);
			Engine.Errors.Clear();
		}

		void RunCommand(string line)
		{
			// Splits into at most three words: the command, its first argument and the rest of the
			// line with its spaces kept. For example, "type Name hello world" gives "type", "Name"
			// and "hello world". Empty lines and lines starting with # are skipped.
			string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			switch (w[0])
			{
				case "call": Call(w[1], w.Length > 2 ? w[2] : ""); Engine.Step(); break;
				case "type": Need(w[1]).GetComponent<InputField>().text = w.Length > 2 ? w[2] : ""; Engine.Step(); break;
				// Presses at the screen centre and releases, with a step after each, so scripts
				// see the press in one frame and the release in the next.
				case "tap": Input.Press(Screen.width / 2f, Screen.height / 2f); Engine.Step(); Input.Release(); Engine.Step(); break;
				case "press":
				{
					// Joins the arguments back together and splits on every space: "press 10 20
					// Slot_1" gives x 10, y 20 and object Slot_1. That object's EventTrigger, if
					// it has one, then gets PointerDown.
					string[] a = (w[1] + " " + (w.Length > 2 ? w[2] : "")).Split(' ', StringSplitOptions.RemoveEmptyEntries);
					Input.Press(F(a[0]), F(a[1]));
					if (a.Length > 2) Need(a[2]).GetComponent<EventTrigger>()?.Fire(EventTriggerType.PointerDown);
					Engine.Step();
					break;
				}
				case "move": Input.Move(F(w[1]), F(w[2])); Engine.Step(); break;
				case "release": Input.Release(); Engine.Step(); break;
				case "key": Input.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Engine.Step(); break;
				// Runs the engine for the given number of seconds, with no extra step afterwards.
				case "wait": Engine.Run(F(w[1])); break;
				case "answer":
					(AndroidRateUsPopUp.Current ?? throw new ArgumentException("no open dialog")).Answer((AndroidDialogResult)Enum.Parse(typeof(AndroidDialogResult), w[1]));
					Engine.Step();
					break;
				case "show": Show(); break;
				default: throw new ArgumentException("unknown command: " + w[0]);
			}
		}

		/// <summary>
		/// Uses the invariant culture, so "1.5" parses the same way under any locale.
		/// </summary>
		static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		static GameObject Need(string name) => Kit.Find(name) ?? throw new ArgumentException("no object " + name);

		/// <summary>What a button or event trigger does: calls Component.Method on the object, with one argument.</summary>
		public static void Call(string objName, string rest)
		{
			GameObject g = Need(objName);
			string[] r = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string[] cm = r[0].Split('.');
			// Takes the first component whose simple type name matches. Below that, it takes the
			// first method with that name, public or not, with no choice between overloads.
			Component c = g.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == cm[0])
				?? throw new ArgumentException(objName + " has no " + cm[0]);
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == cm[1]) ?? throw new ArgumentException(cm[0] + " has no " + cm[1]);
			ParameterInfo[] ps = m.GetParameters();
			// Fills only the first parameter, from the text after the method name. A method with
			// no parameters is invoked with null arguments.
			object[] args = ps.Length == 0 ? null : new[] { Arg(ps[0].ParameterType, r.Length > 1 ? r[1] : "") };
			object result = m.Invoke(c, args);
			// If the method returns an IEnumerator, it is started as a coroutine on the component.
			if (result is System.Collections.IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
		}

		/// <summary>
		/// Parses string, int, float and bool. Any other type takes the text as an object name and
		/// passes the object itself, or its component of that type.
		/// </summary>
		static object Arg(Type t, string s)
		{
			if (t == typeof(string)) return s;
			if (t == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
			if (t == typeof(float)) return F(s);
			if (t == typeof(bool)) return bool.Parse(s);
			GameObject g = Need(s);
			return t == typeof(GameObject) ? g : g.GetComponent(t);
		}

		/// <summary>The screen as text: an open dialog by its title, every active text with its object path, then the active images and sprites.</summary>
		public void Show() => Out.Write(Screenshot());

		public static string Screenshot()
		{
			var sb = new StringBuilder();
			sb.AppendLine("== scene " + Application.loadedLevelName + "  t=" + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + "s");
			if (AndroidRateUsPopUp.Current != null) sb.AppendLine("  dialog \"" + AndroidRateUsPopUp.Current.title + "\"");
			// Goes through active objects sorted by their path with ordinal comparison, so the
			// output order stays the same from run to run.
			foreach (GameObject g in Engine.AllObjects().Where(o => o.activeInHierarchy).OrderBy(Kit.PathOf, StringComparer.Ordinal))
			{
				// Picks the first text found: an InputField's text, then an enabled Text, then a
				// tk2dTextMesh.
				string text = g.GetComponent<InputField>()?.text ?? (g.GetComponent<Text>()?.enabled == true ? g.GetComponent<Text>().text : null)
					?? g.GetComponent<tk2dTextMesh>()?.text;
				if (text != null) sb.AppendLine("  " + Kit.PathOf(g) + ": \"" + text + "\"");
			}
			foreach (GameObject g in Engine.AllObjects().Where(o => o.activeInHierarchy).OrderBy(Kit.PathOf, StringComparer.Ordinal))
			{
				Image i = g.GetComponent<Image>();
				SpriteRenderer r = g.GetComponent<SpriteRenderer>();
				// Images appear in brackets and sprites in angle brackets with their world
				// position. An object with an enabled Image does not also list its SpriteRenderer.
				if (i != null && i.enabled) sb.AppendLine("  [" + Kit.PathOf(g) + "] " + i.sprite?.name);
				else if (r != null && r.enabled) sb.AppendLine("  <" + Kit.PathOf(g) + "> " + r.sprite?.name + " at " + g.transform.position);
			}
			return sb.ToString();
		}
	}
}
