// Stand-in for the Unity engine's AudioSource: holds its volume; nothing is heard.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public float volume = 1;
	}
}
