// Stand-in for the Unity engine's AudioClip; there is no sound here.
namespace UnityEngine {
	public class AudioClip : Object {
	}
}
