// Stand-in for the Unity engine's Application: this machine has no scenes, so a load only logs the scene's name.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Application {
		static readonly HashSet<string> scenesAskedFor = new HashSet<string>();

		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>
		/// Logs each scene the first time it is asked for.
		/// </summary>
		public static void LoadLevel(string name) {
			if (scenesAskedFor.Add(name)) Debug.Log("Scene " + name + " is not on this machine");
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
