// Stand-in for the Unity engine's TouchPhase: where a finger is in its touch.
namespace UnityEngine {
	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
}
