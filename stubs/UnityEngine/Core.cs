// Stand-in for the Unity engine (UnityEngine): the object tree (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour) with Unity's life cycle: Awake once, OnEnable/OnDisable on each change,
// Start before the first Update, coroutines, Invoke, Instantiate (deep clone) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }

	public class Object
	{
		string objName = "";
		internal bool destroyed;
		public virtual string name { get => objName; set => objName = value; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object other ? this == other : o is null && this == null;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		/// <summary>
		/// The runtime hash code serves as the ID here, so two live objects can share one, unlike
		/// Unity, which gives each object its own ID.
		/// </summary>
		public int GetInstanceID() => GetHashCode();
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, position, rotation);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			Engine.Later(t, () => Engine.DestroyNow(obj));
		}
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		/// <summary>
		/// Only components are searched here, so FindObjectsOfType&lt;GameObject&gt;() finds
		/// nothing, unlike Unity, which returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool keepOnLoad;
		internal bool awoken;
		internal bool asset;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			AddComponentInternal(typeof(Transform));
			Engine.Register(this);
		}
		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => !destroyed && !asset && selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			selfActive = value;
			Engine.ActiveChanged(this, was);
		}

		internal Component AddComponentInternal(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			// A RectTransform takes the place of the plain Transform, as on a UI object.
			if (c is Transform nt && components.Count > 0) { nt.TakeOver(transform); components[0] = c; }
			else components.Add(c);
			return c;
		}
		public Component AddComponent(Type t)
		{
			Component c = AddComponentInternal(t);
			Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Engine.Subtree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

		public void SendMessage(string method, object value = null) => Engine.Send(this, method, value);

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject g in Engine.AllObjects())
			{
				if (g.name != path[path.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.transform; bool ok = true;
				for (int i = path.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == path[i]; }
				if (ok && (!name.StartsWith("/") || t.parent == null)) return g;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		/// <summary>
		/// A tag that was never defined gives an empty array in this stub, unlike Unity, which
		/// throws a UnityException for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type t) => gameObject.GetComponent(t);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public bool CompareTag(string t) => gameObject.tag == t;
		public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
		// Unity's old shortcut properties.
		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float waitUntil;
		internal Coroutine waitFor;
		internal bool done;
		internal string methodName;
		internal MonoBehaviour owner;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal bool awoken;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(Coroutine c) { if (c != null) c.done = true; }
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.stack.Contains(routine));
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.methodName == methodName);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

		public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Invoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
		public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
		public static void print(object message) => Debug.Log(message);
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		Vector3 localEuler;

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value);
		}
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays) position = world;
			Engine.ActiveChanged(gameObject, was);
		}
		internal void TakeOver(Transform old)
		{
			parentTransform = old.parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			children = old.children;
			foreach (Transform c in children) c.parentTransform = this;
			localPosition = old.localPosition; localScale = old.localScale; localRotation = old.localRotation; localEuler = old.localEuler;
		}
		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
		public void SetAsLastSibling() { if (parentTransform != null) { parentTransform.children.Remove(this); parentTransform.children.Add(this); } }

		// Positions add up along the parents (scale and rotation of parents are not applied).
		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}
		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}
		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			// The value is stored as the local rotation even under a rotated parent, and
			// localEulerAngles then reads zero; in Unity this setter works in world space, and
			// localEulerAngles follows the new rotation.
			set { localRotation = value; localEuler = Vector3.zero; }
		}
		public Vector3 localEulerAngles
		{
			get => localEuler;
			set { localEuler = value; localRotation = Quaternion.Euler(value); }
		}
		public Vector3 eulerAngles
		{
			get => parentTransform == null ? localEuler : parentTransform.eulerAngles + localEuler;
			set => localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles;
		}
		public Vector3 right => rotation * Vector3.right;
		public void Translate(Vector3 v) => Translate(v, Space.Self);
		public void Translate(Vector3 v, Space space) => position += space == Space.Self ? rotation * v : v;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		/// <summary>
		/// Here the Euler angles are added, while Unity's Rotate multiplies quaternions in local
		/// space, so the results agree only for turns about a single axis.
		/// </summary>
		public void Rotate(Vector3 e) => localEulerAngles = localEuler + e;
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		/// <summary>
		/// In this stub anchoredPosition is read and written as localPosition, whatever the anchors
		/// and pivot; in Unity it is measured from the anchors, so it can differ from
		/// localPosition.
		/// </summary>
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
	}
}
