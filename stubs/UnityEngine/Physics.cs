// Stand-in for the Unity engine's Physics: there is no physics here, so a ray hits nothing.
namespace UnityEngine {
	public static class Physics {
		public static RaycastHit[] RaycastAll(Ray ray) {
			return new RaycastHit[0];
		}
	}
}
