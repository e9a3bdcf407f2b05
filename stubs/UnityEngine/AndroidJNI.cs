// Stand-in for the Unity engine's AndroidJNI: this machine is no Android device, so it does nothing.
namespace UnityEngine {
	public static class AndroidJNI {
		public static int AttachCurrentThread() {
			return 0;
		}
	}
}
