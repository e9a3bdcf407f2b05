// Stand-in for the Unity engine's BoxCollider: holds its box, in its transform's local space.
namespace UnityEngine {
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
}
