// Stand-in for the Unity engine's Collider: there is no physics here.
namespace UnityEngine {
	public class Collider : Component {
	}
}
