// Stand-in for the Unity engine's Collider: what Physics' rays hit; only its BoxCollider has a shape.
namespace UnityEngine {
	public class Collider : Component {
	}
}
