// Stand-in for the Unity engine's Component.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object {
		GameObject _gameObject;

		public GameObject gameObject {
			get { return _gameObject; }
			internal set { _gameObject = value; name = value.name; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		internal Component Copy() {
			return (Component)MemberwiseClone();
		}

		/// <summary>
		/// Points the game's fields of this copy at the copies of what they point at, where copies holds
		/// one, and empties its delegates, as the engine's copy does.
		/// </summary>
		internal void Remap(Dictionary<object, object> copies) {
			for (var type = GetType(); type.Assembly != typeof(Component).Assembly; type = type.BaseType) {
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(this), copy;
					if (value is Delegate) field.SetValue(this, null);
					else if (value != null && copies.TryGetValue(value, out copy)) field.SetValue(this, copy);
				}
			}
		}
	}
}
