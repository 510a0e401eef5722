// Stand-in for the Unity engine: events and the UI components (Graphic, Image, Text, Button, Slider).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { if (call != null) listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() {
			foreach (UnityAction a in listeners.ToArray()) {
				try {
					a();
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Graphic : Behaviour {
		public Color color { get; set; } = Color.white;
	}

	public class Image : Graphic {
		float fill = 1f;
		public Sprite sprite { get; set; }
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
	}

	public class Text : Graphic {
		string content = "";
		public string text { get { return content; } set { content = value ?? ""; } }
	}

	public class Selectable : Behaviour {
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable {
		float current, min, max = 1f;
		public UnityEvent onPointerUp = new UnityEvent();
		public float minValue { get { return min; } set { min = value; this.value = current; } }
		public float maxValue { get { return max; } set { max = value; this.value = current; } }
		/// <summary>
		/// Setting value raises no change event in this stub, unlike Unity's Slider, which invokes
		/// onValueChanged when the value changes.
		/// </summary>
		public float value { get { return current; } set { current = Math.Clamp(value, min, Math.Max(min, max)); } }
	}
}
