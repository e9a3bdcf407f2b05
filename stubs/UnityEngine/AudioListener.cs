// Stand-in for the Unity engine's AudioListener: holds the master volume; nothing is heard.
namespace UnityEngine {
	public class AudioListener : Behaviour {
		public static float volume = 1;
	}
}
