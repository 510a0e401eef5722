// Stand-in for the Unity engine: Object and GameObject, with the engine's null semantics and activation.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value ?? ""; } }

		static bool IsNull(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) {
			if (other is Object o)
				return this == o;
			return other == null && destroyed;
		}
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go is null)
				return;
			while (go.transform.parent is not null)
				go = go.transform.parent.gameObject;
			go.dontDestroy = true;
		}
		public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original, null, false, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object {
			return Engine.Instantiate(original, parent, true, worldPositionStays);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, dontDestroy;
		readonly RectTransform rect;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			// Every object gets a RectTransform in this stub, where a new Unity GameObject gets a
			// plain Transform.
			rect = new RectTransform();
			rect.go = this;
			components.Add(rect);
			Engine.roots.Add(this);
		}

		public Transform transform { get { return rect; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy {
			get { return !destroyed && activeSelfValue && (rect.parentT is null || rect.parentT.go.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value == activeSelfValue)
				return;
			Engine.ChangeActivity(this, () => activeSelfValue = value);
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (!c.destroyed && c is T t)
					return t;
			return default(T);
		}

		public T AddComponent<T>() where T : Component {
			T c = (T)System.Activator.CreateInstance(typeof(T), true);
			c.go = this;
			components.Add(c);
			if (activeInHierarchy)
				Engine.Batch(() => Engine.Activate(c));
			return c;
		}

		public static GameObject Find(string name) {
			foreach (GameObject g in Engine.AllObjects())
				if (g.name == name && g.activeInHierarchy)
					return g;
			return null;
		}
	}
}
