// Stand-in for the engine's UI: Text, Image, RawImage, Button, Slider, Canvas and
// GraphicRaycaster keep what the scripts set; UnityEvent with its persistent listeners (the ones
// a scene wires, copied by Instantiate) and runtime ones; EventTrigger and the pointer data the
// host hands to it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal List<Delegate> m_persistent = new List<Delegate>();
		internal List<Delegate> m_runtime = new List<Delegate>();

		/// <summary>A copy with the persistent listeners only, retargeted at the copied hierarchy.</summary>
		internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (Delegate d in m_persistent)
			{
				Object target = d.Target as Object, mapped;
				copy.m_persistent.Add(target != null && map.TryGetValue(target, out mapped) ? Delegate.CreateDelegate(d.GetType(), mapped, d.Method) : d);
			}
			return copy;
		}

		protected void Call(params object[] args)
		{
			foreach (Delegate d in m_persistent.Concat(m_runtime).ToList())
			{
				try { d.DynamicInvoke(args); }
				catch (System.Reflection.TargetInvocationException e) { Player.LogException(e.InnerException); }
			}
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { m_runtime.Add(call); }
		/// <summary>A listener as the scene wires it in the editor.</summary>
		public void AddPersistentListener(UnityAction call) { m_persistent.Add(call); }
		public void Invoke() { Call(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { m_runtime.Add(call); }
		public void AddPersistentListener(UnityAction<T0> call) { m_persistent.Add(call); }
		public void Invoke(T0 arg0) { Call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag }

	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 delta;
		public List<GameObject> hovered = new List<GameObject>();
	}

	public class EventTrigger : MonoBehaviour
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public Material material;
	}

	public class Text : Graphic
	{
		public string text = "";
		public Font font;
		public FontStyle fontStyle;
		public int fontSize = 14;
		/// <summary>Width of the text laid out on one line: half the font size a character.</summary>
		public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Button : Behaviour
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class GraphicRaycaster : Behaviour { }
}
