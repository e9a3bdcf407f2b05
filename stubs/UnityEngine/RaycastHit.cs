// Stand-in for the Unity engine's RaycastHit.
namespace UnityEngine {
	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}
}
