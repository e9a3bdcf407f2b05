// Stand-in for the Unity engine's Resources: this machine has none of the game's assets, so a path loads
// as a blank placeholder GameObject named after it, holding nothing but its Transform.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();

		/// <summary>
		/// The placeholder is made once per path and, like a loaded prefab, is not one of the scene's objects.
		/// </summary>
		public static Object Load(string path) {
			Debug.Log("Resource " + path + " is not on this machine");
			GameObject placeholder;
			if (!placeholders.TryGetValue(path, out placeholder)) {
				placeholder = new GameObject(path);
				GameObject.all.Remove(placeholder);
				placeholders[path] = placeholder;
			}
			return placeholder;
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path) as T;
		}
	}
}
