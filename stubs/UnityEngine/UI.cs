// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems): images, texts, input
// fields, buttons, scroll views and event triggers; they hold their state, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();
		public void AddListener(Action a) => listeners.Add(a);
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
		public bool nativeSize;
		public void SetNativeSize() => nativeSize = true;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class ScrollRect : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType { PointerDown, PointerUp, PointerClick, Drag, BeginDrag, EndDrag }

	/// <summary>Calls its entries' handlers when the host reports a pointer event on its object.</summary>
	public class EventTrigger : MonoBehaviour
	{
		public class Entry
		{
			public EventTriggerType eventID;
			public Action callback;
		}
		public List<Entry> triggers = new List<Entry>();
		public void Fire(EventTriggerType type)
		{
			foreach (Entry e in triggers.ToArray()) if (e.eventID == type) e.callback();
		}
	}
}
