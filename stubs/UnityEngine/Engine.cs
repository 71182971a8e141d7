// Part of a stand-in for the Unity engine: the inner loop (messages, activation, coroutines,
// invokes, falling bodies, destroys, copies and scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// A single-threaded imitation of Unity's player loop, kept in static lists. Components
	/// register themselves here. Frame advances time by a fixed step, then runs Start, Update,
	/// invokes, coroutines, falling bodies, LateUpdate and OnGUI, and only at the end processes
	/// destroys and any requested scene load. Messages are found by reflection on script classes,
	/// and exceptions are printed rather than rethrown. Physics covers only vertical falling onto
	/// axis-aligned boxes, and Reset wipes all state without sending any messages.
	/// </summary>
	internal static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static List<KeyValuePair<string, string>> guiLabels = new List<KeyValuePair<string, string>>();
		internal static GameObject guiOwner;
		internal static System.Random random = new System.Random(0);
		internal static int frame, pendingLoad = -1;
		internal static bool building;

		internal sealed class Invocation {
			internal readonly MonoBehaviour owner;
			internal readonly string method;
			internal readonly float rate;
			internal float due;
			internal bool cancelled;

			internal Invocation(MonoBehaviour owner, string method, float due, float rate) {
				this.owner = owner;
				this.method = method;
				this.due = due;
				this.rate = rate;
			}
		}

		internal static void Register(Component c) {
			if (c is MonoBehaviour m) behaviours.Add(m);
			else if (c is Collider col) colliders.Add(col);
			else if (c is Rigidbody body) bodies.Add(body);
		}

		// ---- Messages: script methods by name, public or private, cached per type.

		sealed class Method {
			internal MethodInfo info;
			internal Type parameter;
		}

		static readonly Dictionary<(Type, string), Method[]> methodCache = new Dictionary<(Type, string), Method[]>();

		static Method[] Methods(Type type, string name) {
			if (methodCache.TryGetValue((type, name), out Method[] found)) return found;
			List<Method> list = new List<Method>();
			for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name != name || ps.Length > 1 || m.IsGenericMethodDefinition) continue;
					Type p = ps.Length == 1 ? ps[0].ParameterType : null;
					if (!list.Exists(x => x.parameter == p)) list.Add(new Method { info = m, parameter = p });
				}
			return methodCache[(type, name)] = list.ToArray();
		}

		// With an argument: a one-parameter method that takes it, else one without parameters.
		static Method Pick(Method[] methods, object arg, bool hasArg) {
			if (hasArg)
				foreach (Method m in methods)
					if (m.parameter != null && m.parameter.IsInstanceOfType(arg)) return m;
			foreach (Method m in methods)
				if (m.parameter == null) return m;
			return methods.Length > 0 ? methods[0] : null;
		}

		internal static bool HasMethod(MonoBehaviour b, string name) => Methods(b.GetType(), name).Length > 0;

		// Calls the method if the script has it; an IEnumerator result starts as a coroutine on it.
		internal static object Call(MonoBehaviour b, string name, object arg = null, bool hasArg = false) {
			Method m = Pick(Methods(b.GetType(), name), arg, hasArg);
			if (m == null) return null;
			object result;
			try {
				object[] args = m.parameter == null ? null
					: new[] { hasArg ? arg : m.parameter.IsValueType ? Activator.CreateInstance(m.parameter) : null };
				result = m.info.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Report(e.InnerException ?? e);
				return null;
			} catch (Exception e) {
				Report(e);
				return null;
			}
			return result is IEnumerator routine ? StartCoroutine(b, routine) : result;
		}

		internal static void Report(Exception e) {
			string where = "";
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
				if (line.Trim().Length > 0) {
					where = " " + line.Trim();
					break;
				}
			Console.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + where);
		}

		// ---- Activation: Awake once, OnEnable/OnDisable on each change of activeInHierarchy.

		internal static void ActiveChanged(GameObject go, bool was) {
			if (go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (now == was) return;
			if (!now) Deactivate(go);
			else if (!building) Activate(go);
		}

		internal static void ActivateBehaviour(MonoBehaviour b) {
			if (!b.Alive || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.enableCalled && b.Alive && b.gameObject.activeInHierarchy) {
				b.enableCalled = true;
				Call(b, "OnEnable");
			}
		}

		static void Activate(GameObject go) {
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour m) ActivateBehaviour(m);
			foreach (Transform child in go.transform.children.ToArray())
				if (child._go._active && go.activeInHierarchy) Activate(child._go);
		}

		static void Deactivate(GameObject go) {
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour m) {
					StopCoroutines(m);
					if (m.enableCalled) {
						m.enableCalled = false;
						Call(m, "OnDisable");
					}
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child._go._active) Deactivate(child._go);
		}

		internal static void EnabledChanged(MonoBehaviour m) {
			if (building || !m.awoken || !m.Alive || !m.gameObject.activeInHierarchy) return;
			if (m.enabled && !m.enableCalled) {
				m.enableCalled = true;
				Call(m, "OnEnable");
			} else if (!m.enabled && m.enableCalled) {
				m.enableCalled = false;
				Call(m, "OnDisable");
			}
		}

		// After a scene builder: Awake and OnEnable for every active object, in creation order.
		static void ActivateAll() {
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour m) ActivateBehaviour(m);
		}

		// ---- Coroutines and invokes.

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) {
				Debug.LogError("StartCoroutine: the routine is null");
				return null;
			}
			if (!owner.Alive || !owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, object arg, bool hasArg) {
			if (!HasMethod(owner, name)) {
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			return Call(owner, name, arg, hasArg) as Coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner)) c.done = true;
		}

		internal static void CancelInvokes(MonoBehaviour owner, string name) {
			foreach (Invocation i in invokes)
				if (ReferenceEquals(i.owner, owner) && (name == null || i.method == name)) i.cancelled = true;
		}

		// ---- Destroy: marked now, removed at the end of the frame.

		internal static void Destroy(Object o) {
			if (!o || o.pending) return;
			if (o is Transform) {
				Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
				return;
			}
			if (o is GameObject go) MarkPending(go);
			else {
				o.pending = true;
				if (o is MonoBehaviour m) Stop(m);
			}
			pendingDestroy.Add(o);
		}

		static void Stop(MonoBehaviour m) {
			StopCoroutines(m);
			CancelInvokes(m, null);
		}

		static void MarkPending(GameObject go) {
			go.pending = true;
			foreach (Component c in go.components)
				if (c is MonoBehaviour m) Stop(m);
			foreach (Transform child in go.transform.children)
				MarkPending(child._go);
		}

		static void ProcessDestroys() {
			Object[] list = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object o in list)
				DestroyNow(o);
			Compact();
		}

		// OnDisable for what was enabled, then the object (and its children) is gone.
		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject go) {
				if (go.activeInHierarchy) Deactivate(go);
				go.transform._parent?.children.Remove(go.transform);
				Kill(go);
			} else if (o is Component c) {
				if (c is MonoBehaviour m) {
					if (m.enableCalled) {
						m.enableCalled = false;
						Call(m, "OnDisable");
					}
					Stop(m);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else
				o.destroyed = true;
		}

		static void Kill(GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
				if (c is MonoBehaviour m) Stop(m);
			}
			foreach (Transform child in go.transform.children.ToArray())
				Kill(child._go);
		}

		static void Compact() {
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			bodies.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done);
			invokes.RemoveAll(i => i.cancelled);
		}

		// ---- Instantiate: a copy of the hierarchy, member-wise copied components, references remapped.

		internal static Object Clone(Object original) {
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = source.transform.position;
			root.transform.localRotation = source.transform.rotation;
			foreach (object copied in map.Values)
				if (copied is Component c && !(c is Transform)) Remap(c, map);
			if (!building && root.activeInHierarchy) Activate(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map) {
			GameObject go = new GameObject(source.name) { tag = source.tag, _active = source._active };
			Transform t = go.transform, s = source.transform;
			map[source] = go;
			map[s] = t;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			if (parent != null) {
				t._parent = parent;
				parent.children.Add(t);
			}
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)c.RawCopy();
				copy._go = go;
				if (copy is MonoBehaviour m) m.awoken = m.started = m.enableCalled = false;
				go.components.Add(copy);
				Register(copy);
				map[c] = copy;
			}
			foreach (Transform child in s.children)
				if (!child._go.destroyed) CopyTree(child._go, t, map);
			return go;
		}

		// Fields declared in the scripts' classes that point into the copied hierarchy now point at the copies.
		static void Remap(Component c, Dictionary<object, object> map) {
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (typeof(Object).IsAssignableFrom(f.FieldType)) {
						object v = f.GetValue(c);
						if (v != null && map.TryGetValue(v, out object copy)) f.SetValue(c, copy);
					} else if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()) && f.GetValue(c) is Array a) {
						Array copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is object e && map.TryGetValue(e, out object mapped)) copy.SetValue(mapped, i);
						f.SetValue(c, copy);
					}
				}
		}

		// ---- Scenes.

		internal static void RequestLoad(int index, string name) {
			if (index < 0 || index >= scenes.Count) Debug.LogError("Level '" + name + "' couldn't be loaded");
			else pendingLoad = index;
		}

		internal static void LoadNow(int index) {
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform._parent == null && !go.keep) DestroyNow(go);
			Compact();
			Application.loadedLevel = index;
			building = true;
			try {
				scenes[index].Value();
			} catch (Exception e) {
				Report(e);
			} finally {
				building = false;
			}
			ActivateAll();
		}

		// ---- The frame.

		internal static float FrameLength => Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30;

		// True when a script's scene load ran at its end.
		internal static bool Frame() {
			bool loaded = false;
			frame++;
			// Unlike Unity, which measures real elapsed time, every frame advances by the same
			// step: 1/60 s at a target of 60, or 1/30 s when no target is set, times timeScale.
			Time.deltaTime = FrameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.fixedTime = Time.time;
			Input.BeginFrame();
			try {
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (b.Alive && !b.started && b.awoken && b.isActiveAndEnabled) {
						b.started = true;
						Call(b, "Start");
					}
				// FixedUpdate is never sent, whereas Unity calls it on its own fixed timestep;
				// fixedTime here simply equals time.
				Pass("Update");
				foreach (Invocation i in invokes.ToArray()) {
					if (i.cancelled || !(Time.time >= i.due)) continue;
					if (i.rate < 0) i.cancelled = true;
					else i.due += i.rate;
					if (i.owner.Alive) Call(i.owner, i.method);
				}
				foreach (Coroutine c in coroutines.ToArray()) {
					if (c.done || c.startFrame == frame) continue;
					if (!c.owner.Alive || !c.owner.gameObject.activeInHierarchy) c.done = true;
					else if (c.Ready) c.Advance();
				}
				StepBodies();
				Pass("LateUpdate");
				// Unity may call OnGUI several times a frame, once per GUI event; here each
				// started, active script gets one call a frame, after LateUpdate.
				guiLabels = new List<KeyValuePair<string, string>>();
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (b.Alive && b.started && b.isActiveAndEnabled && HasMethod(b, "OnGUI")) {
						guiOwner = b.gameObject;
						Call(b, "OnGUI");
					}
				guiOwner = null;
				ProcessDestroys();
				if (pendingLoad >= 0) {
					int index = pendingLoad;
					pendingLoad = -1;
					LoadNow(index);
					loaded = true;
				}
			} finally {
				Input.EndFrame();
			}
			return loaded;
		}

		static void Pass(string message) {
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.Alive && b.started && b.isActiveAndEnabled) Call(b, message);
		}

		// ---- Falling bodies: gravity until the body rests on the highest collider top below it.

		static void StepBodies() {
			float dt = Time.deltaTime;
			if (dt <= 0) return;
			// Unlike PhysX in Unity, a body here only falls under 9.81 gravity plus its own
			// velocity, turns by angularVelocity, and stops dead on the highest collider top
			// beneath its centre: there are no sideways contacts, no bouncing and no tumbling.
			foreach (Rigidbody body in bodies.ToArray()) {
				if (body.sleeping || !body.Alive || !body.gameObject.activeInHierarchy) continue;
				Transform t = body.transform;
				Vector3 p = t.position;
				float half = Math.Abs(t.lossyScale.y) / 2, top = float.NegativeInfinity;
				Collider support = null;
				foreach (Collider c in colliders) {
					if (!c.Alive || !c.enabled || c.isTrigger || !c.gameObject.activeInHierarchy || Within(c.transform, t)) continue;
					Vector3 cp = c.transform.position, s = Abs(c.transform.lossyScale);
					if (p.x < cp.x - s.x / 2 || p.x > cp.x + s.x / 2 || p.z < cp.z - s.z / 2 || p.z > cp.z + s.z / 2) continue;
					float cTop = cp.y + s.y / 2;
					if (cTop <= p.y - half + 1e-4f && cTop > top) {
						top = cTop;
						support = c;
					}
				}
				Vector3 v = body.velocity;
				v.y -= 9.81f * dt;
				body.velocity = v;
				p += v * dt;
				t.position = p;
				if (body.angularVelocity != Vector3.zero) t.Rotate(body.angularVelocity * dt);
				if (support == null || p.y - half > top) continue;
				p.y = top + half;
				t.position = p;
				// The support rests, so the relative velocity is its zero velocity less the body's.
				body.gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = Vector3.zero - v });
				List<Collider> triggers = new List<Collider>();
				foreach (Collider c in body.GetComponentsInChildren<Collider>())
					if (c.isTrigger && c.enabled && c.gameObject != body.gameObject) triggers.Add(c);
				// Unity sends OnTriggerEnter when trigger volumes actually overlap; here one
				// trigger child of the landed body, picked at random, gets it, with the supporting
				// collider as the argument.
				if (triggers.Count > 0) triggers[Random.Range(0, triggers.Count)].gameObject.SendMessage("OnTriggerEnter", support);
				body.velocity = Vector3.zero;
				body.angularVelocity = Vector3.zero;
				body.sleeping = true;
			}
		}

		static bool Within(Transform t, Transform root) {
			for (; t != null; t = t._parent)
				if (ReferenceEquals(t, root)) return true;
			return false;
		}

		internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));

		// The ray's distance to the box, or infinity when it misses (t >= 0 only).
		internal static float BoxHit(Ray ray, Vector3 centre, Vector3 size) {
			// Each collider is tested as an axis-aligned box built from its transform's position
			// and lossyScale, ignoring rotation and collider shape, whereas Unity's BoxCollider
			// turns with its transform.
			float near = 0, far = float.PositiveInfinity;
			for (int a = 0; a < 3; a++) {
				float o = ray.origin[a], d = ray.direction[a], lo = centre[a] - size[a] / 2, hi = centre[a] + size[a] / 2;
				if (Math.Abs(d) < 1e-9f) {
					if (o < lo || o > hi) return float.PositiveInfinity;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return float.PositiveInfinity;
			}
			return near;
		}

		// ---- Reset for the host: everything gone at once, no messages.

		internal static void Reset(int seed) {
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			bodies.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			scenes.Clear();
			guiLabels = new List<KeyValuePair<string, string>>();
			guiOwner = null;
			pendingLoad = -1;
			frame = 0;
			building = false;
			Input.Clear();
			Time.time = Time.deltaTime = Time.fixedTime = 0;
			Time.timeScale = 1;
			Application.targetFrameRate = -1;
			Application.loadedLevel = 0;
			Host.quitRequested = false;
			random = new System.Random(seed);
		}
	}
}
