// Stand-in for the Unity engine's Touch: one finger on the screen. No touch screen sends any here.
namespace UnityEngine {
	public struct Touch {
		public int fingerId;
		public Vector2 position;
	}
}
