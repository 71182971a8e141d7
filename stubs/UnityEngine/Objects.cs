// Part of a stand-in for the Unity engine: Object, GameObject, Component and Transform.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		// destroyed: gone (equals null); pending: Destroy was called, it goes at the end of the frame.
		internal bool destroyed, pending;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static GameObject Instantiate(GameObject original) => (GameObject)Engine.Clone(original);
		public static void Destroy(Object obj) => Engine.Destroy(obj);

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		internal Object RawCopy() {
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = copy.pending = false;
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform _transform;
		internal bool _active = true, keep;

		public GameObject(string name) {
			this.name = name;
			_transform = new Transform { _go = this };
			components.Add(_transform);
			Engine.objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform => _transform;
		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && (_transform._parent == null || _transform._parent._go.activeInHierarchy);

		public void SetActive(bool value) {
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component {
			if (typeof(T) == typeof(Transform)) return _transform as T;
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c._go = this;
			components.Add(c);
			Engine.Register(c);
			if (c is MonoBehaviour m && !Engine.building && !destroyed && activeInHierarchy) Engine.ActivateBehaviour(m);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			List<T> found = new List<T>();
			Collect(this, found, includeInactive, true);
			return found.Count > 0 ? found[0] : default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> found = new List<T>();
			Collect(this, found, includeInactive, false);
			return found.ToArray();
		}

		// Depth first, the object itself first; inactive objects only when asked.
		static bool Collect<T>(GameObject go, List<T> found, bool includeInactive, bool first) {
			if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return false;
			foreach (Component c in go.components)
				if (c is T t && !c.destroyed) {
					found.Add(t);
					if (first) return true;
				}
			foreach (Transform child in go._transform.children.ToArray())
				if (Collect(child._go, found, includeInactive, first) && first) return true;
			return false;
		}

		// Calls the method on each script of the object that has it (public or private).
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed) Engine.Call(m, methodName, value, value != null);
		}

		// The first active object with that name, in creation order.
		public static GameObject Find(string name) {
			// The name is only compared whole, so a name containing '/' matches only an object
			// with exactly that name, while Unity's GameObject.Find reads '/' as a path through
			// the hierarchy.
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object {
		internal GameObject _go;

		public GameObject gameObject => _go;
		public Transform transform => _go._transform;
		public string tag => _go.tag;
		public override string name { get => _go.name; set => _go.name = value; }
		internal bool Alive => !destroyed && !pending && !_go.destroyed && !_go.pending;

		public T GetComponent<T>() => _go.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => _go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
	}

	public class Transform : Component {
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		// Setting the parent keeps the local values.
		public Transform parent {
			// This property has only a setter, and it keeps the local values, so the world
			// position moves with the new parent; Unity's parent also has a getter and keeps the
			// world position, rotation and scale instead.
			set {
				Transform p = value ? value : null;
				if (ReferenceEquals(p, _parent)) return;
				bool was = _go.activeInHierarchy;
				_parent?.children.Remove(this);
				_parent = p;
				p?.children.Add(this);
				Engine.ActiveChanged(_go, was);
			}
		}

		internal Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;

		// A direct child by name (inactive ones too).
		public Transform Find(string name) {
			// Names are compared whole here, while Unity's Transform.Find treats '/' as a
			// separator and descends several levels.
			foreach (Transform child in children)
				if (!child.destroyed && child.name == name) return child;
			return null;
		}

		Vector3 ToParent(Vector3 p) => localPosition + localRotation * Vector3.Scale(localScale, p);
		Vector3 FromParent(Vector3 p) {
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			Vector3 s = localScale;
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
		internal Vector3 ToWorld(Vector3 p) => _parent == null ? ToParent(p) : _parent.ToWorld(ToParent(p));
		internal Vector3 FromWorld(Vector3 p) => FromParent(_parent == null ? p : _parent.FromWorld(p));

		public Vector3 position {
			get => _parent == null ? localPosition : _parent.ToWorld(localPosition);
			set => localPosition = _parent == null ? value : _parent.FromWorld(value);
		}

		public Quaternion rotation {
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
	}
}
