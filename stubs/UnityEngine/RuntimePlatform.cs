// Stand-in for the Unity engine's RuntimePlatform: the platform the game checks for, and this machine's.
namespace UnityEngine {
	public enum RuntimePlatform {
		LinuxPlayer,
		Android,
	}
}
