// Stand-in for the Unity engine's Gizmos: the editor's drawing aids; there is no editor, so nothing is drawn.
namespace UnityEngine {
	public static class Gizmos {
		public static Color color;

		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
