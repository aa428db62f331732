// Stand-in for the Unity engine's built-in components: renderers and sprites (blank, no drawing), the
// Animator (parameters, speed, and animation events the host declares), audio and particles (silent, but
// their playing state holds), and 2D colliders with trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A blank sprite: only its name (art is not here).</summary>
	public class Sprite : Object
	{
		public Sprite() { }
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object { public Color color = Color.white; }

	public class Renderer : Component
	{
		bool isEnabled = true;
		public bool enabled { get => isEnabled; set => isEnabled = value; }
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material = new Material();
		public bool isVisible { get; private set; }

		// Sends OnBecameVisible/OnBecameInvisible as a renderer enters or leaves the main camera's view.
		internal static void UpdateVisibility()
		{
			Camera cam = Camera.main;
			foreach (Renderer r in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Renderer>()).ToList())
			{
				bool seen = cam != null && r.isEnabled && cam.Sees(r.transform.position);
				if (seen == r.isVisible) continue;
				r.isVisible = seen;
				r.gameObject.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}

	public class MeshRenderer : Renderer { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool loop;
		public float volume = 1f;
		public bool playOnAwake;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip c) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	/// <summary>
	/// A state the host declares: while its condition holds the Animator is in it, and after time seconds in
	/// it (times speed) it calls method on its object's scripts, as a clip's animation event does.
	/// </summary>
	public class AnimationEventRule
	{
		public Func<Animator, bool> when;
		public float time;
		public string method;
		public bool loop = true;
		public float length = 1f;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public List<AnimationEventRule> events = new List<AnimationEventRule>();
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<string, object> defaults = new Dictionary<string, object>();
		AnimationEventRule current;
		float stateTime;
		public string lastPlayed;

		// As in Unity, an Animator whose object is inactive is not playing its controller, so a value
		// set then is lost (Unity warns "Animator is not playing an AnimatorController").
		void Set(string n, object v) { if (isActiveAndEnabled) parameters[n] = v; }
		public void SetBool(string n, bool v) => Set(n, v);
		public bool GetBool(string n) => parameters.TryGetValue(n, out object v) && v is bool b && b;
		public void SetInteger(string n, int v) => Set(n, v);
		public int GetInteger(string n) => parameters.TryGetValue(n, out object v) && v is int i ? i : 0;
		public void SetFloat(string n, float v) => Set(n, v);
		public float GetFloat(string n) => parameters.TryGetValue(n, out object v) && v is float f ? f : 0f;
		public void SetTrigger(string n) => Set(n, true);
		public void ResetTrigger(string n) => parameters.Remove(n);
		public void Play(string state) { lastPlayed = state; stateTime = 0; }
		public void Play(string state, int layer, float time) => Play(state);

		/// <summary>Declares a parameter's default in the controller (host side): it holds from the start and again after each switch-off.</summary>
		public Animator Default(string n, object v) { defaults[n] = parameters[n] = v; return this; }

		/// <summary>Declares an animation event (host side).</summary>
		public Animator On(Func<Animator, bool> when, float time, string method, bool loop = true, float length = 1f)
		{
			events.Add(new AnimationEventRule { when = when, time = time, method = method, loop = loop, length = Math.Max(length, time) });
			return this;
		}

		// A state is the first rule whose condition holds; later rules declared with the same condition
		// (the same delegate) are further events of that state's clip, each at its own time.
		internal void Advance(float dt)
		{
			AnimationEventRule state = events.FirstOrDefault(e => e.when(this));
			if (state != current) { current = state; stateTime = 0; }
			if (state == null) return;
			float before = stateTime;
			stateTime += dt * speed;
			foreach (AnimationEventRule e in events.Where(e => e == state || ReferenceEquals(e.when, state.when)).ToList())
			{
				if (before < e.time && stateTime >= e.time) gameObject.SendMessage(e.method);
				else if (state.loop && before < state.length + e.time && stateTime >= state.length + e.time) gameObject.SendMessage(e.method);
			}
			if (state.loop && stateTime >= state.length) stateTime -= state.length;
		}

		// As Unity's Animator does when its object is deactivated: the state machine starts over, and the
		// parameters declared with Default go back to it (the others keep their values here).
		internal void Rewind() { current = null; stateTime = 0; foreach (var d in defaults) parameters[d.Key] = d.Value; }
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic = true;
		public float gravityScale;
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger = true;
		public Vector2 offset;
		internal abstract (Vector2 min, Vector2 max) Bounds();
		internal Vector2 Center() { Vector3 s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody2D>(); if (rb != null) return rb; }
				return null;
			}
		}
		internal bool Overlaps(Collider2D o)
		{
			if (this is CircleCollider2D a && o is CircleCollider2D b)
				return (a.Center() - b.Center()).magnitude() <= a.WorldRadius() + b.WorldRadius();
			var (m1, x1) = Bounds(); var (m2, x2) = o.Bounds();
			return m1.x <= x2.x && m2.x <= x1.x && m1.y <= x2.y && m2.y <= x1.y;
		}
	}

	internal static class VectorExt
	{
		public static float magnitude(this Vector2 v) => (float)Math.Sqrt(v.x * v.x + v.y * v.y);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override (Vector2, Vector2) Bounds()
		{
			Vector3 s = transform.lossyScale; Vector2 c = Center();
			var half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
			return (c - half, c + half);
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float WorldRadius() { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
		internal override (Vector2, Vector2) Bounds()
		{
			float r = WorldRadius(); Vector2 c = Center();
			return (c - new Vector2(r, r), c + new Vector2(r, r));
		}
	}

	/// <summary>Trigger messages: Enter, Stay and Exit between enabled colliders of active objects, where one of the two has a Rigidbody2D.</summary>
	public static class Physics2D
	{
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		internal static void Reset() => touching.Clear();

		/// <summary>The layer collision matrix: colliders on these two layers never meet.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignoredLayers.Add((layer1, layer2));
			ignoredLayers.Add((layer2, layer1));
		}

		internal static void Simulate()
		{
			List<Collider2D> live = Engine.AllObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider2D a = live[i], b = live[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || (ra != null && ra == rb) || !(a.isTrigger || b.isTrigger)
						|| ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
					if (a.Overlaps(b)) now.Add(Key(a, b));
				}
			// As the scripts expect (Unity's Physics2D.callbacksOnDisable off): a collider that is disabled or whose object
			// is deactivated or destroyed leaves without an exit message.
			var alive = new HashSet<Collider2D>(live);
			foreach (var p in touching.Where(p => !now.Contains(p) && alive.Contains(p.Item1) && alive.Contains(p.Item2)).ToList()) Message(p, "OnTriggerExit2D");
			foreach (var p in now) Message(p, touching.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			touching = now;
		}

		static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) => a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);

		static void Message((Collider2D a, Collider2D b) p, string name)
		{
			Deliver(p.a, p.b, name);
			Deliver(p.b, p.a, name);
		}

		// To the collider's own object, and to the parent that holds the Rigidbody2D.
		static void Deliver(Collider2D self, Collider2D other, string name)
		{
			if (self == null || other == null) return;
			if (self.gameObject.activeInHierarchy) self.gameObject.SendMessage(name, other);
			Rigidbody2D rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject && rb.gameObject.activeInHierarchy && self != null && other != null)
				rb.gameObject.SendMessage(name, other);
		}
	}
}
