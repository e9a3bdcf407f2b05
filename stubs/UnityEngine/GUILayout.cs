// Stand-in for the Unity engine's GUILayout: nothing is drawn, so the calls do nothing.
namespace UnityEngine {
	public static class GUILayout {
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void Space(float pixels) { }
		public static void Box(string text) { }

		/// <summary>
		/// Nobody types here, so the text comes back unchanged.
		/// </summary>
		public static string TextArea(string text) { return text; }
	}
}
