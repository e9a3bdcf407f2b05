// Stand-in for the Unity engine's Shader; nothing is drawn.
namespace UnityEngine {
	public class Shader : Object {
	}
}
