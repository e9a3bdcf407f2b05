// Stand-in for the Unity engine's QualitySettings: holds the level; nothing is drawn.
namespace UnityEngine {
	public static class QualitySettings {
		static int level;

		public static void SetQualityLevel(int index) {
			level = index;
		}
	}
}
