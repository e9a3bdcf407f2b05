// Stand-in for the Unity engine's GameObject: holds components and runs their messages as the engine does.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Holds its components; AddComponent runs Awake, then OnEnable while active.
	/// </summary>
	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool _active = true;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			all.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy {
			get {
				if (destroyed || !_active) return false;
				var p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Wake(c);
			return c;
		}

		static void Wake(Component c) {
			var b = c as Behaviour;
			if (b == null) return;
			if (!b.awoken) {
				b.awoken = true;
				Messages.Send(b, "Awake");
			}
			if (b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) b.Enable(true);
		}

		public T GetComponent<T>() where T : class {
			foreach (var c in components) if (c is T && !c.destroyed) return c as T;
			return null;
		}

		public Component GetComponent(Type type) {
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class {
			var list = new List<T>();
			foreach (var c in components) if (c is T && !c.destroyed) list.Add(c as T);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : class {
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class {
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive) where T : class {
			if (!includeInactive && !activeInHierarchy) return;
			foreach (var c in components) if (c is T && !c.destroyed) list.Add(c as T);
			foreach (Transform child in transform) child.gameObject.Collect(list, includeInactive);
		}

		public void SetActive(bool value) {
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			if (was != activeInHierarchy) Activate(activeInHierarchy);
		}

		void Activate(bool on) {
			foreach (var c in components.ToArray()) {
				if (on) Wake(c);
				else if (c is Behaviour) ((Behaviour)c).Enable(false);
			}
			foreach (Transform child in transform) {
				if (child.gameObject._active) child.gameObject.Activate(on);
			}
		}

		/// <summary>
		/// Calls the named method on every behaviour of this object that has it.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool found = false;
			foreach (var c in components.ToArray()) {
				if (c is MonoBehaviour && Messages.Send(c, methodName, value)) found = true;
			}
			if (!found && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// Compares the whole name only, whereas Unity reads a name containing '/' as a path
		/// through children.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (var go in all) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		internal void RemoveComponent(Component c) {
			if (c.destroyed) return;
			if (c is Behaviour) {
				var b = (Behaviour)c;
				b.Enable(false);
				if (b.awoken) Messages.Send(b, "OnDestroy");
			}
			c.destroyed = true;
			components.Remove(c);
		}

		/// <summary>
		/// Runs at once, whereas Unity's Destroy finishes at the end of the frame and leaves the
		/// object usable until then.
		/// </summary>
		internal void DestroyNow() {
			if (destroyed) return;
			// Every behaviour below gets OnDisable while all the parts are still on, then OnDestroy.
			Activate(false);
			foreach (Transform child in transform) child.gameObject.DestroyNow();
			foreach (var c in components.ToArray()) {
				if (!(c is Transform)) RemoveComponent(c);
			}
			destroyed = true;
			transform.destroyed = true;
			transform.SetParent(null);
			all.Remove(this);
		}

		/// <summary>
		/// Copies this object with its children and gives the copy of original (this object or one of its
		/// components). The copies' fields that point inside the copied hierarchy point at the copies.
		/// </summary>
		internal Object Clone(Object original) {
			var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = Copy(null, copies);
			foreach (var c in copies.Values) {
				if (c is Component && !(c is Transform)) ((Component)c).Remap(copies);
			}
			if (copy.activeInHierarchy) copy.Activate(true);
			return (Object)copies[original];
		}

		GameObject Copy(Transform parent, Dictionary<object, object> copies) {
			var copy = new GameObject(name);
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy._active = _active;
			copy.layer = layer;
			copy.tag = tag;
			var t = copy.transform;
			t.localPosition = transform.localPosition;
			t.localScale = transform.localScale;
			t.localRotation = transform.localRotation;
			t.SetParent(parent);
			foreach (var c in components) {
				if (c is Transform || c.destroyed) continue;
				var cc = c.Copy();
				cc.gameObject = copy;
				if (cc is Behaviour) ((Behaviour)cc).awoken = ((Behaviour)cc).running = false;
				copies[c] = cc;
				copy.components.Add(cc);
			}
			foreach (Transform child in transform) child.gameObject.Copy(t, copies);
			return copy;
		}
	}
}
