// Stand-in for the Unity engine's AudioSource; there is no sound here, so nothing plays.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
		}
	}
}
