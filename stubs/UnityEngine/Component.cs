// Stand-in for the Unity engine's Component.
using System;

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
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			gameObject.SendMessage(methodName, value, options);
		}

		internal Component Copy() {
			return (Component)MemberwiseClone();
		}
	}
}
