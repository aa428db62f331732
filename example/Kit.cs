/*
 * Creates scene objects with a name, parent, tag, local position and active flag, and layers UI
 * rect, image, text, sprite and collider components on top of that. Blank sprites are cached by
 * name. Find and PathOf share a slash-separated path form, so objects can be named by path.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>Small helpers the scene builders use to lay out objects, components and blank sprites.</summary>
	public static class Kit
	{
		/// <summary>
		/// Because of this cache, Blank("Soldier_1") and the first entry of Blanks("Soldier_", 21)
		/// are the same Sprite object.
		/// </summary>
		static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

		/// <summary>A blank sprite standing for the art named name (one per name).</summary>
		public static Sprite Blank(string name)
		{
			if (!sprites.TryGetValue(name, out Sprite s)) sprites[name] = s = new Sprite(name);
			return s;
		}
		/// <summary>
		/// Numbers from 1: Blanks("Skill_", 3) gives Skill_1, Skill_2 and Skill_3.
		/// </summary>
		public static Sprite[] Blanks(string prefix, int count) =>
			Enumerable.Range(1, count).Select(i => Blank(prefix + i)).ToArray();

		public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null, float x = 0, float y = 0)
		{
			var g = new GameObject(name);
			if (tag != null) g.tag = tag;
			// The parent is set with worldPositionStays false, and the position is assigned
			// afterwards, so x and y are always relative to the parent.
			if (parent != null) g.transform.SetParent(parent.transform, false);
			g.transform.localPosition = new Vector3(x, y, 0);
			// The object is deactivated last, after its tag and parent are set.
			if (!active) g.SetActive(false);
			return g;
		}

		/// <summary>A UI object (RectTransform).</summary>
		public static GameObject UI(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
		{
			GameObject g = Obj(name, parent, active, null, x, y);
			g.AddComponent<RectTransform>();
			return g;
		}

		public static GameObject Img(string name, GameObject parent = null, bool active = true, string sprite = null, float x = 0, float y = 0)
		{
			GameObject g = UI(name, parent, active, x, y);
			// With no sprite name given, the object's own name is used.
			g.AddComponent<Image>().sprite = Blank(sprite ?? name);
			return g;
		}

		public static GameObject Txt(string name, GameObject parent = null, string text = "", bool active = true)
		{
			GameObject g = UI(name, parent, active);
			g.AddComponent<Text>().text = text;
			return g;
		}

		public static GameObject Spr(string name, GameObject parent = null, bool active = true, string sprite = null, float x = 0, float y = 0, string tag = null)
		{
			GameObject g = Obj(name, parent, active, tag, x, y);
			g.AddComponent<SpriteRenderer>().sprite = Blank(sprite ?? name);
			return g;
		}

		public static T Add<T>(this GameObject g) where T : Component => g.AddComponent<T>();

		/// <summary>Fills a private [SerializeField] inspector field.</summary>
		public static void Set(object target, string field, object value) =>
			target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
				.SetValue(target, value);

		/// <summary>A box collider of w by h, offset by x, y.</summary>
		public static BoxCollider2D Box(GameObject g, float w, float h, float x = 0, float y = 0)
		{
			var c = g.Add<BoxCollider2D>();
			// The box is w by h and centred on the offset. Box(g, 36, 0.68, 10.5) spans x from
			// -7.5 to 28.5 in the object's space.
			c.size = new Vector2(w, h); c.offset = new Vector2(x, y);
			return c;
		}

		/// <summary>
		/// make receives the indices 0 through count - 1 in order.
		/// </summary>
		public static GameObject[] Many(int count, System.Func<int, GameObject> make) => Enumerable.Range(0, count).Select(make).ToArray();

		/// <summary>Finds a scene object by name or by the end of its path ("Bar/Button"); active ones first.</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			IEnumerable<GameObject> hits = Engine.AllObjects().Where(g =>
			{
				Transform t = g.transform;
				// Compares from the end of the path: for "Bar/Button" the object must be named
				// Button and its parent Bar, and ancestors above that are ignored. A path longer
				// than the object's chain fails once t reaches null.
				for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
					if (t == null || t.name != parts[i]) return false;
				return true;
			});
			// OrderBy is stable, so among the active matches the first in Engine.AllObjects order
			// wins. It returns null when nothing matches.
			return hits.OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
		}

		public static string PathOf(GameObject g)
		{
			string p = g.name;
			// Builds the path from the root down, joined with '/', the same form Find accepts.
			for (Transform t = g.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}
	}
}
