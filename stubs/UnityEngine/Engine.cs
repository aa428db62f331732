// Stand-in for the Unity engine's player loop: the host-facing part a program uses to drive the scripts
// (register and load scenes, step frames). Each frame: triggers, Start, Update, Invoke, coroutines,
// animators, LateUpdate, visibility, then delayed destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour mb, string name, float due, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<(float due, Action action)> later = new List<(float, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static int building;
		static int pendingScene = -1;

		public static string SceneName { get; private set; } = "";
		public static int SceneIndex { get; private set; } = -1;
		// Host setting: the seconds one frame lasts.
		public static float FrameTime = 1f / 30f;
		// Every Debug.Log line goes here (the host may print them).
		public static Action<string> LogSink = s => { };

		/// <summary>Forgets every object and scheduled call (a new start of the player).</summary>
		public static void Reset()
		{
			objects.Clear(); coroutines.Clear(); Errors.Clear(); invokes.Clear(); later.Clear(); scenes.Clear();
			building = 0; pendingScene = -1; SceneName = ""; SceneIndex = -1;
			Time.Reset(); Input.Reset(); Physics2D.Reset();
			Time.timeScale = 1f;
		}

		/// <summary>Exceptions thrown by scripts, as Unity's console shows them; the host reads and clears it.</summary>
		public static readonly List<string> Errors = new List<string>();

		static void Fail(string where, Exception ex)
		{
			// The stack trace is added only when the GAME_TRACE environment variable is set.
			// Unity's console always keeps it.
			Errors.Add(where + ": " + ex.GetType().Name + ": " + ex.Message + (Environment.GetEnvironmentVariable("GAME_TRACE") != null ? "\n" + ex.StackTrace : ""));
			LogSink?.Invoke(Errors[Errors.Count - 1]);
		}

		public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);

		public static void RequestScene(int index) => pendingScene = index;

		/// <summary>Destroys the scene's objects (all but DontDestroyOnLoad ones) and builds scene index.</summary>
		public static void LoadScene(int index)
		{
			pendingScene = -1;
			foreach (GameObject g in objects.Where(o => o.transform.parent == null && !o.keepOnLoad && !o.asset).ToList()) DestroyNow(g);
			invokes.RemoveAll(i => i.mb == null);
			SceneIndex = index;
			SceneName = scenes[index].name;
			Build(scenes[index].build);
		}

		/// <summary>Runs build with the life cycle held back, then wakes the new objects as a loaded scene.</summary>
		public static void Build(Action build)
		{
			var before = new HashSet<GameObject>(objects);
			building++;
			try { build(); }
			finally { building--; }
			if (building > 0) return;
			foreach (GameObject g in objects.Where(o => !before.Contains(o) && o.transform.parent == null).ToList())
				Activate(g);
		}

		public static void Step() => Step(FrameTime);
		public static void Step(float dt)
		{
			if (pendingScene >= 0) LoadScene(pendingScene);
			Time.Advance(dt);
			Physics2D.Simulate();
			foreach (MonoBehaviour mb in Live().Where(m => !m.started).ToList())
				if (mb.isActiveAndEnabled && !mb.started) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Live().Where(m => m.started).ToList())
				if (mb.isActiveAndEnabled) Call(mb, "Update");
			RunInvokes();
			RunCoroutines();
			foreach (Animator a in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Animator>()).ToList())
				if (a.isActiveAndEnabled) a.Advance(Time.deltaTime);
			foreach (MonoBehaviour mb in Live().Where(m => m.started).ToList())
				if (mb.isActiveAndEnabled) Call(mb, "LateUpdate");
			Renderer.UpdateVisibility();
			foreach (var l in later.Where(l => l.due <= Time.time).ToList()) { later.Remove(l); l.action(); }
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Step();
		}

		static IEnumerable<MonoBehaviour> Live() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(m => !m.destroyed).ToList();

		public static IEnumerable<GameObject> AllObjects() => objects.Where(o => !o.destroyed && !o.asset);

		/// <summary>Makes g and its children a prefab asset: outside every scene, never awake, only cloned.</summary>
		public static GameObject MakePrefab(GameObject g)
		{
			foreach (GameObject d in Subtree(g)) d.asset = true;
			return g;
		}

		internal static IEnumerable<GameObject> Subtree(GameObject g)
		{
			yield return g;
			foreach (Transform c in g.transform.children.ToList())
				foreach (GameObject d in Subtree(c.gameObject)) yield return d;
		}

		internal static void Register(GameObject g) => objects.Add(g);

		// ----- life cycle -----
		internal static void ComponentAdded(Component c)
		{
			if (building > 0 || !c.gameObject.activeInHierarchy || !(c is MonoBehaviour mb)) return;
			Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.isEnabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
		}

		static void Activate(GameObject root)
		{
			foreach (GameObject g in Subtree(root).ToList())
			{
				if (!g.activeInHierarchy) continue;
				g.awoken = true;
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
					if (g.activeInHierarchy && !mb.destroyed) Wake(mb);
			}
		}

		static void Deactivate(GameObject root)
		{
			foreach (GameObject g in Subtree(root).ToList())
			{
				if (g != root && !g.selfActive) continue;
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
					if (mb.awoken && mb.isEnabled) Call(mb, "OnDisable");
				foreach (Animator a in g.components.OfType<Animator>()) a.Rewind();
				coroutines.RemoveAll(c => c.owner.gameObject == g);
			}
		}

		internal static void ActiveChanged(GameObject g, bool was)
		{
			if (building > 0) return;
			bool now = g.activeInHierarchy;
			if (now && !was) Activate(g);
			else if (!now && was) Deactivate(g);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building > 0 || !(b is MonoBehaviour mb) || !b.gameObject.activeInHierarchy) return;
			if (b.isEnabled) Wake(mb);
			else if (mb.awoken) Call(mb, "OnDisable");
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject g)
			{
				if (g.activeInHierarchy) Deactivate(g);
				foreach (GameObject d in Subtree(g).ToList())
				{
					// Every component in the subtree gets OnDestroy here, whether it ever woke or
					// not. Unity sends OnDestroy only to objects that were active at some point.
					foreach (Component c in d.components) { Call(c, "OnDestroy"); c.destroyed = true; }
					d.destroyed = true;
					objects.Remove(d);
				}
				g.transform.parent?.children.Remove(g.transform);
			}
			else if (obj is Component c)
			{
				// Destroying a single component sends it only OnDisable here. Unity also sends the
				// destroyed MonoBehaviour its OnDestroy.
				if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Call(mb, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// ----- messages -----
		internal static MethodInfo FindMethod(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(t, name)] = m;
		}

		/// <summary>Calls a message method by name if the component has it (any visibility); a coroutine method is started.</summary>
		public static bool Call(Component c, string name, object arg = null)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			// As in Unity, an exception in one script's message is logged and the frame goes on.
			try
			{
				object result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, name);
			}
			catch (TargetInvocationException ex) { Fail(c.GetType().Name + "." + name, ex.InnerException); }
			return true;
		}

		internal static void Send(GameObject g, string name, object arg)
		{
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed) Call(mb, name, arg);
		}

		// ----- coroutines -----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			var co = new Coroutine { owner = mb, methodName = name };
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			co.waitFor = null;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Fail(co.owner.GetType().Name + " coroutine", ex); co.done = true; return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				switch (top.Current)
				{
					case WaitForSeconds w: co.waitUntil = Time.time + w.seconds; return;
					case Coroutine other: co.waitFor = other; return;
					case IEnumerator nested: co.stack.Push(nested); continue;
					// Any other yielded value, null included, resumes on the next frame. Unity
					// gives some yield instructions, such as WaitForEndOfFrame and WaitUntil,
					// their own timing.
					default: co.waitUntil = 0; return;
				}
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.owner.destroyed) { coroutines.Remove(co); continue; }
				if (co.waitFor != null && !co.waitFor.done) continue;
				// A wait ends on the first frame at or past its time (never in the frame it began).
				if (Time.time < co.waitUntil) continue;
				Resume(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner == mb && which(c)).ToList()) { co.done = true; coroutines.Remove(co); }
		}

		// ----- Invoke -----
		internal static void Invoke(MonoBehaviour mb, string name, float time, float repeat) => invokes.Add((mb, name, Time.time + time, repeat));
		internal static void CancelInvoke(MonoBehaviour mb, string name) => invokes.RemoveAll(i => ReferenceEquals(i.mb, mb) && (name == null || i.name == name));
		internal static bool IsInvoking(MonoBehaviour mb, string name) => invokes.Any(i => ReferenceEquals(i.mb, mb) && i.name == name);

		static void RunInvokes()
		{
			while (true)
			{
				var due = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault();
				if (due.mb is null) return;
				invokes.Remove(due);
				if (due.mb.destroyed) continue;
				if (due.repeat > 0) invokes.Add((due.mb, due.name, due.due + due.repeat, due.repeat));
				Call(due.mb, due.name);
				if (due.repeat > 0 && due.repeat < Time.deltaTime) return;
			}
		}

		internal static void Later(float t, Action action)
		{
			if (building > 0 || t <= 0) later.Add((float.MinValue, action));
			else later.Add((Time.time + t, action));
		}
	}
}
