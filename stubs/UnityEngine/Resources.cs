// Stand-in for the Unity engine's Resources: this machine has none of the game's assets, so nothing loads.
namespace UnityEngine {
	public static class Resources {
		public static Object Load(string path) {
			Debug.Log("Resource " + path + " is not on this machine");
			return null;
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path) as T;
		}
	}
}
