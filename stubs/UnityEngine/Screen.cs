// Stand-in for the Unity engine's Screen: there is no screen here; it holds the size of a phone's, in pixels.
namespace UnityEngine {
	public static class Screen {
		public static int width = 960;
		public static int height = 640;
	}
}
