// Stand-in for the Unity engine: coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine {
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int lastFrame;
		internal float resumeAt = -1;
		internal Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool Due() {
			if (waitFor != null)
				return waitFor.done;
			if (resumeAt >= 0)
				return Time.time + 1e-4f >= resumeAt;
			return lastFrame < Time.frameCount;
		}

		internal void Run() {
			lastFrame = Time.frameCount;
			waitFor = null;
			resumeAt = -1;
			while (!done) {
				IEnumerator e = stack.Peek();
				bool more;
				try {
					more = e.MoveNext();
				} catch (Exception ex) {
					Debug.LogException(ex);
					done = true;
					return;
				}
				if (done)
					return;
				if (!more) {
					stack.Pop();
					if (stack.Count == 0)
						done = true;
					continue;
				}
				object cur = e.Current;
				if (cur is IEnumerator nested) {
					stack.Push(nested);
					continue;
				}
				if (cur is Coroutine c && c.done)
					continue;
				if (cur is WaitForSeconds w)
					resumeAt = Time.time + w.seconds;
				else if (cur is Coroutine c2)
					waitFor = c2;
				return;
			}
		}
	}
}
