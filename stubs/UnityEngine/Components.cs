// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, Transform and the small components.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started, enableCalled;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		bool enabledValue = true;
		public bool enabled {
			get { return enabledValue; }
			set {
				if (value == enabledValue)
					return;
				enabledValue = value;
				if (awoken && !destroyed && go.activeInHierarchy)
					Engine.Batch(() => { if (value) Engine.Activate(this); else Engine.Disable(this, false); });
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public MonoBehaviour() { }

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (routine == null)
				return null;
			if (destroyed || !go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + go.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			Engine.Batch(c.Run);
			return c;
		}

		public void StopCoroutine(Coroutine routine) {
			if (routine != null && routine.owner == this)
				routine.done = true;
		}

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
	}

	public class Transform : Component {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 local;

		public Vector3 localPosition { get { return local; } set { local = value; } }
		/// <summary>
		/// The world position is the parent's world position plus the local offset, ignoring the
		/// parent's rotation and scale, whereas Unity transforms the local position by both.
		/// </summary>
		public Vector3 position {
			get { return parentT is null ? local : parentT.position + local; }
			set { local = parentT is null ? value : value - parentT.position; }
		}
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Quaternion rotation {
			get { return parentT is null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public void SetParent(Transform parent, bool worldPositionStays) {
			if (ReferenceEquals(parent, parentT))
				return;
			for (Transform p = parent; p is not null; p = p.parentT)
				if (ReferenceEquals(p, this))
					throw new InvalidOperationException("Cannot parent a transform to its own child");
			Vector3 world = position;
			Quaternion worldRot = rotation;
			Engine.ChangeActivity(go, () => {
				if (parentT is null) Engine.roots.Remove(go); else parentT.children.Remove(this);
				parentT = parent;
				if (parentT is null) Engine.roots.Add(go); else parentT.children.Add(this);
				if (worldPositionStays) {
					position = world;
					rotation = worldRot;
				}
			});
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public int GetSiblingIndex() { return parentT is null ? Engine.roots.IndexOf(go) : parentT.children.IndexOf(this); }
		public void SetSiblingIndex(int index) {
			if (parentT is null) {
				Engine.roots.Remove(go);
				Engine.roots.Insert(Math.Clamp(index, 0, Engine.roots.Count), go);
			} else {
				parentT.children.Remove(this);
				parentT.children.Insert(Math.Clamp(index, 0, parentT.children.Count), this);
			}
		}
	}

	public sealed class RectTransform : Transform { }

	public sealed class Canvas : Behaviour { }

	public class Animator : Behaviour {
		public string currentState { get; private set; }
		/// <summary>
		/// Play only records the state name here; no animation is evaluated, unlike Unity's
		/// Animator.
		/// </summary>
		public void Play(string stateName) { currentState = stateName; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public AudioClip lastPlayed { get; private set; }
		/// <summary>
		/// isPlaying turns true on Play and never goes back to false here, whereas Unity clears it
		/// when the clip ends or the source is stopped.
		/// </summary>
		public void Play() {
			isPlaying = true;
			lastPlayed = clip;
		}
	}

	public class Sprite : Object { }
}
