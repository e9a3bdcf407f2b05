// Stand-in for the Unity engine's AudioSource: holds its volume; there is no sound here, so nothing plays.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public float volume = 1;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
		}
	}
}
