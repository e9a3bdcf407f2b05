// Stand-in for the Unity engine's Touch: one finger on the screen, as Input reports it.
namespace UnityEngine {
	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}
}
