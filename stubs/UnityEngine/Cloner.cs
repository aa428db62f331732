// Stand-in for the Unity engine's Instantiate: clones an object, its children and its components'
// serialized fields; references that point inside the original point into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			// Only a GameObject or a component is cloned here; any other Object, such as a
			// Material, throws, where Unity copies it.
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Engine.Build(() =>
			{
				copy = CopyTree(source, null, map);
				copy.name = source.name + "(Clone)";
				copy.keepOnLoad = false;
				foreach (var pair in map.ToList())
					if (pair.Key is Component c && !(c is Transform))
						CopyFields(c, (Component)pair.Value, map);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			});
			return original is Component oc ? map[oc] : copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.selfActive = src.selfActive;
			map[src] = g;
			Transform st = src.transform;
			if (st is RectTransform && !(g.transform is RectTransform))
			{
				g.components[0] = new RectTransform { gameObject = g };
				((RectTransform)g.transform).sizeDelta = ((RectTransform)st).sizeDelta;
			}
			Transform t = g.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localScale = st.localScale; t.localEulerAngles = st.localEulerAngles;
			if (parent != null) t.SetParent(parent, false);
			foreach (Component c in src.components.Skip(1))
			{
				Component n = g.AddComponentInternal(c.GetType());
				map[c] = n;
			}
			foreach (Transform child in st.children.ToList()) CopyTree(child.gameObject, t, map);
			return g;
		}

		static bool Serialized(FieldInfo f, bool engineType) =>
			!f.IsStatic && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly &&
			(engineType || f.IsPublic || f.GetCustomAttribute<SerializeField>() != null);

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f, engineType) || f.Name.Contains("k__BackingField") && !engineType) continue;
					if (engineType && (f.Name == "started" || f.Name == "awoken" || f.Name == "destroyed")) continue;
					f.SetValue(to, Map(f.GetValue(from), map));
				}
			}
		}

		static object Map(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case Array a:
					var arr = (Array)a.Clone();
					for (int i = 0; i < arr.Length; i++) arr.SetValue(Map(arr.GetValue(i), map), i);
					return arr;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in l) list.Add(Map(e, map));
					return list;
				// Other values pass through as they are, so a plain class instance is shared by
				// original and clone, whereas Unity copies a serializable class by value.
				default: return v;
			}
		}
	}
}
