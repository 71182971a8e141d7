// Part of a stand-in for the Unity engine: Behaviour, MonoBehaviour, coroutines and attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Enabling goes through Engine.EnabledChanged, Invoke queues an Engine.Invocation due at
	/// Time.time plus the delay, and each Coroutine holds a stack of enumerators that Engine.Frame
	/// advances once the coroutine is Ready.
	/// </summary>
	public class Behaviour : Component {
		bool _enabled = true;

		public bool enabled {
			get => _enabled;
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour m) Engine.EnabledChanged(m);
			}
		}

		public bool isActiveAndEnabled => _enabled && _go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		// Awake ran; Start ran; OnEnable ran without an OnDisable after it.
		internal bool awoken, started, enableCalled;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName, null, false);
		public Coroutine StartCoroutine(string methodName, object value) => Engine.StartCoroutine(this, methodName, value, true);

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, -1));
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate));
		public void CancelInvoke() => Engine.CancelInvokes(this, null);
		public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.owner == this && !i.cancelled && i.method == methodName);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly int startFrame;
		internal bool done, waitingSeconds;
		internal float waitEnd;
		internal Coroutine waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			startFrame = Engine.frame;
			stack.Push(routine);
		}

		// WaitForSeconds is done when time is not below its end (so NaN ends at once).
		internal bool Ready => waitingSeconds ? !(Time.time < waitEnd) : waitingFor == null || waitingFor.done;

		// Runs up to the next yield; a yielded IEnumerator runs nested, to its end.
		internal void Advance() {
			waitingSeconds = false;
			waitingFor = null;
			while (!done) {
				IEnumerator top = stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					Engine.Report(e);
					done = true;
					return;
				}
				if (done) return;
				if (!moved) {
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) {
					stack.Push(nested);
					continue;
				}
				if (y is WaitForSeconds wait) {
					waitingSeconds = true;
					waitEnd = Time.time + wait.seconds;
				} else
					waitingFor = y as Coroutine;
				return;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TextAreaAttribute : Attribute {
		/// <summary>
		/// The line counts are ignored here, whereas Unity's TextAreaAttribute keeps them in its
		/// minLines and maxLines fields.
		/// </summary>
		public TextAreaAttribute(int minLines, int maxLines) { }
	}
}
