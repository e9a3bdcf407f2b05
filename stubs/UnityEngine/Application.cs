// Stand-in for the Unity engine's Application: this machine has no scenes, so a load only logs the scene's name.
namespace UnityEngine {
	public static class Application {
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(string name) {
			Debug.Log("Scene " + name + " is not on this machine");
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name) {
			LoadLevel(name);
			return new AsyncOperation();
		}

		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}

		public static void Quit() {
			EngineLoop.quit = true;
		}
	}
}
