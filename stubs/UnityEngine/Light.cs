// Stand-in for the Unity engine's Light; nothing is lit here.
namespace UnityEngine {
	public class Light : Behaviour {
	}
}
