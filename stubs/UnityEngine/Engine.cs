// Stand-in for the Unity engine: the frame loop, lifecycle, destroy, instantiate and the text console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine {
	public static class Engine {
		public const float FrameTime = 1 / 30f;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingScene;
		internal static int depth, frame;
		internal static bool quit;
		static bool flushing;
		static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();

		internal static List<GameObject> AllObjects() {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject r in roots.ToArray())
				Collect(r, list);
			return list;
		}
		static void Collect(GameObject g, List<GameObject> list) {
			list.Add(g);
			foreach (Transform t in g.transform.children)
				Collect(t.go, list);
		}

		internal static void Batch(Action action) {
			depth++;
			try {
				action();
			} finally {
				depth--;
			}
			if (depth == 0)
				Flush();
		}

		static void Flush() {
			if (flushing)
				return;
			flushing = true;
			try {
				while (pendingDestroy.Count > 0 || pendingScene != null) {
					if (pendingDestroy.Count > 0) {
						Object o = pendingDestroy[0];
						pendingDestroy.RemoveAt(0);
						DestroyNow(o);
					} else {
						string s = pendingScene;
						pendingScene = null;
						SceneManager.Load(s);
					}
				}
			} finally {
				flushing = false;
			}
		}

		static MethodInfo FindMethod(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo m))
				return m;
			for (Type t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			methods[(type, name)] = m;
			return m;
		}

		internal static void Call(Component c, string method) {
			MethodInfo m = FindMethod(c.GetType(), method);
			if (m == null)
				return;
			depth++;
			try {
				object r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
				if (r is IEnumerator e && c is MonoBehaviour mb)
					mb.StartCoroutine(e);
			} catch (Exception ex) {
				Debug.LogException(ex);
			} finally {
				depth--;
			}
		}

		internal static void Activate(Component c) {
			if (c.destroyed || !c.go.activeInHierarchy)
				return;
			if (!c.awoken) {
				c.awoken = true;
				Call(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.enableCalled && !c.destroyed && c.go.activeInHierarchy) {
				c.enableCalled = true;
				Call(c, "OnEnable");
			}
		}

		internal static void Disable(Component c, bool stopCoroutines) {
			if (c.enableCalled) {
				c.enableCalled = false;
				Call(c, "OnDisable");
			}
			if (stopCoroutines && c is MonoBehaviour mb)
				StopCoroutines(mb);
		}

		internal static void StopCoroutines(MonoBehaviour mb) {
			foreach (Coroutine co in coroutines)
				if (ReferenceEquals(co.owner, mb))
					co.done = true;
		}

		internal static void ChangeActivity(GameObject root, Action change) {
			List<GameObject> list = new List<GameObject>();
			Collect(root, list);
			List<bool> before = list.ConvertAll(g => g.activeInHierarchy);
			change();
			Batch(() => {
				for (int i = 0; i < list.Count; i++) {
					GameObject g = list[i];
					bool now = g.activeInHierarchy;
					if (now == before[i])
						continue;
					foreach (Component c in g.components.ToArray())
						if (now) Activate(c); else Disable(c, true);
				}
			});
		}

		internal static void Destroy(Object obj) {
			if (obj is null || obj.destroyed)
				return;
			// Inside an engine call the object goes at the end of the outermost batch, and outside
			// one it goes at once, whereas Unity always defers Destroy to later in the current
			// frame.
			if (depth > 0) {
				if (!pendingDestroy.Exists(o => ReferenceEquals(o, obj)))
					pendingDestroy.Add(obj);
			} else
				DestroyNow(obj);
		}

		static void DestroyNow(Object obj) {
			if (obj.destroyed)
				return;
			if (obj is GameObject g) {
				foreach (Component c in g.components.ToArray())
					if (!(c is Transform))
						DestroyComponent(c);
				foreach (Transform t in g.transform.children.ToArray())
					DestroyNow(t.go);
				Transform p = g.transform.parentT;
				if (p is null) roots.Remove(g); else p.children.Remove(g.transform);
				g.destroyed = g.transform.destroyed = true;
			} else if (obj is Transform tr)
				Debug.LogError("Can't destroy Transform component of '" + tr.name + "'.");
			else if (obj is Component comp)
				DestroyComponent(comp);
			else
				obj.destroyed = true;
		}

		static void DestroyComponent(Component c) {
			if (c.destroyed)
				return;
			Disable(c, true);
			if (c.awoken)
				Call(c, "OnDestroy");
			c.destroyed = true;
			c.go.components.Remove(c);
		}

		internal static void UnloadScene() {
			foreach (GameObject r in roots.ToArray())
				if (!r.dontDestroy)
					DestroyNow(r);
		}

		internal static T Instantiate<T>(T original, Transform parent, bool hasParent, bool worldStays) where T : Object {
			if (original is null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src is null)
				throw new ArgumentException("Only GameObjects and Components can be instantiated here.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject clone = null;
			Batch(() => {
				clone = CloneTree(src, map, pairs);
				clone.name = src.name + "(Clone)";
				foreach ((Component a, Component b) in pairs)
					CopyFields(a, b, map);
				Transform ct = clone.transform, st = src.transform;
				if (hasParent && parent is not null) {
					ct.SetParent(parent, false);
					if (worldStays) {
						ct.position = st.position;
						ct.rotation = st.rotation;
					}
				} else {
					ct.localPosition = st.position;
					ct.localRotation = st.rotation;
				}
				clone.SetActive(src.activeSelf);
			});
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject s, Dictionary<object, object> map, List<(Component, Component)> pairs) {
			GameObject g = new GameObject(s.name);
			g.activeSelfValue = false;
			map[s] = g;
			map[s.transform] = g.transform;
			Transform st = s.transform, gt = g.transform;
			gt.localPosition = st.localPosition;
			gt.localScale = st.localScale;
			gt.localRotation = st.localRotation;
			foreach (Component c in s.components) {
				if (c is Transform || c.destroyed)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform ch in st.children) {
				GameObject cg = CloneTree(ch.go, map, pairs);
				roots.Remove(cg);
				cg.transform.parentT = gt;
				gt.children.Add(cg.transform);
				cg.activeSelfValue = ch.go.activeSelfValue;
			}
			return g;
		}

		static void CopyFields(Component a, Component b, Dictionary<object, object> map) {
			// Every instance field, private and non-serialized ones included, is copied from the
			// original, whereas Unity's Instantiate copies only serialized fields and leaves the
			// rest at their defaults.
			for (Type t = a.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(b, Remap(f.GetValue(a), map));
		}

		static object Remap(object v, Dictionary<object, object> map) {
			if (v == null)
				return null;
			if (map.TryGetValue(v, out object m))
				return m;
			// A UnityEvent field gets a fresh event with no listeners, whereas a Unity clone keeps
			// the persistent listeners set on the original.
			if (v is UnityEvent)
				return Activator.CreateInstance(v.GetType(), true);
			Type type = v.GetType();
			if (v is Array arr && arr.Rank == 1) {
				Array copy = (Array)arr.Clone();
				if (!type.GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++)
						copy.SetValue(Remap(arr.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object x in (IList)v)
					copy.Add(Remap(x, map));
				return copy;
			}
			// Any other reference value is shared with the original, whereas Unity gives the clone
			// its own copy of serializable class instances.
			return v;
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.awoken && b.go.activeInHierarchy; }

		public static void Step() {
			Batch(() => {
				frame++;
				keysNow = pendingKeys;
				pendingKeys = new HashSet<KeyCode>();
				List<Behaviour> list = new List<Behaviour>();
				foreach (GameObject g in AllObjects())
					if (g.activeInHierarchy)
						foreach (Component c in g.components)
							if (c is Behaviour b)
								list.Add(b);
				foreach (Behaviour b in list)
					if (!b.started && Live(b)) {
						b.started = true;
						Call(b, "Start");
					}
				// This loop sends only Start and Update; it calls no LateUpdate or FixedUpdate,
				// both of which Unity calls each frame.
				foreach (Behaviour b in list)
					if (b.started && Live(b))
						Call(b, "Update");
				foreach (Coroutine co in coroutines.ToArray()) {
					if (co.done)
						continue;
					if (co.owner.destroyed || !co.owner.go.activeInHierarchy)
						co.done = true;
					else if (co.Due())
						co.Run();
				}
				coroutines.RemoveAll(c => c.done);
				keysNow.Clear();
			});
		}

		public static void RunFrames(int n) {
			for (int i = 0; i < n; i++)
				Step();
		}

		public static void RunSeconds(float seconds) {
			RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-3));
		}

		public static void Reset() {
			pendingDestroy.Clear();
			pendingScene = null;
			depth = 0;
			foreach (GameObject r in roots.ToArray()) {
				try {
					DestroyNow(r);
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
			roots.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			pendingScene = null;
			frame = 0;
			quit = false;
			pendingKeys.Clear();
			keysNow.Clear();
			SceneManager.Clear();
			Application.logCallback = null;
			PlayerPrefs.Unload();
		}

		public static bool Click(string name) {
			GameObject g = GameObject.Find(name);
			Button b = g == null ? null : g.GetComponent<Button>();
			if (b == null || !b.interactable || !b.enabled)
				return false;
			Batch(b.onClick.Invoke);
			return true;
		}

		public static void PressKey(KeyCode key) { pendingKeys.Add(key); }

		public static bool Drag(string name, float value) {
			GameObject g = GameObject.Find(name);
			Slider s = g == null ? null : g.GetComponent<Slider>();
			if (s == null || !s.interactable || !s.enabled)
				return false;
			Batch(() => {
				s.value = value;
				s.onPointerUp.Invoke();
			});
			return true;
		}

		static string F(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }

		public static string Screen() {
			StringBuilder sb = new StringBuilder();
			foreach (GameObject r in roots.ToArray())
				Describe(r, 0, sb);
			return sb.ToString();
		}

		static void Describe(GameObject g, int indent, StringBuilder sb) {
			if (!g.activeInHierarchy)
				return;
			sb.Append(' ', indent * 2).Append(g.name);
			foreach (Component c in g.components) {
				if (c.destroyed || (c is Behaviour b && !b.enabled))
					continue;
				if (c is Text t)
					sb.Append(" text=\"").Append((t.text ?? "").Replace("\n", "\\n")).Append('"');
				if (c is Image i) {
					if (i.sprite != null)
						sb.Append(" sprite=").Append(i.sprite.name);
					if (i.fillAmount < 1)
						sb.Append(" fill=").Append(F(i.fillAmount));
				}
				if (c is Slider s)
					sb.Append(" slider=").Append(F(s.value)).Append(" [").Append(F(s.minValue)).Append("..").Append(F(s.maxValue)).Append(']');
				if (c is Selectable sel && !sel.interactable)
					sb.Append(" interactable=false");
			}
			sb.Append('\n');
			foreach (Transform ch in g.transform.children.ToArray())
				Describe(ch.go, indent + 1, sb);
		}

		public static void RunConsole(TextReader input, TextWriter output) {
			string line;
			while (!quit && (line = input.ReadLine()) != null) {
				line = line.Trim();
				if (line.Length == 0)
					continue;
				output.WriteLine("> " + line);
				int sp = line.IndexOf(' ');
				string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant(), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
				if (cmd == "quit")
					break;
				try {
					switch (cmd) {
					case "click":
						if (!Click(arg))
							output.WriteLine("(no active, interactable button named '" + arg + "')");
						break;
					case "key":
						if (Enum.TryParse(arg, true, out KeyCode key))
							PressKey(key);
						else
							output.WriteLine("(unknown key '" + arg + "')");
						break;
					case "drag":
						int last = arg.LastIndexOf(' ');
						if (last > 0 && float.TryParse(arg.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) {
							if (!Drag(arg.Substring(0, last).Trim(), v))
								output.WriteLine("(no active, interactable slider named '" + arg.Substring(0, last).Trim() + "')");
						} else
							output.WriteLine("usage: drag NAME VALUE");
						break;
					case "wait":
						if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float secs))
							RunSeconds(secs);
						else
							output.WriteLine("usage: wait SECONDS");
						break;
					case "screen":
						output.Write(Screen());
						break;
					default:
						output.WriteLine("commands: click NAME | key KEY | drag NAME VALUE | wait SECONDS | screen | quit");
						break;
					}
					Step();
				} catch (Exception e) {
					Debug.LogException(e);
				}
				output.Flush();
			}
		}
	}
}
