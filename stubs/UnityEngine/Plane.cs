// Stand-in for the Unity engine's Plane.
namespace UnityEngine {
	public struct Plane {
		public Vector3 normal;
		public float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint) {
			normal = inNormal / inNormal.magnitude;
			distance = -Dot(normal, inPoint);
		}

		/// <summary>
		/// False when the ray runs along the plane or away from it.
		/// </summary>
		public bool Raycast(Ray ray, out float enter) {
			float along = Dot(ray.direction, normal);
			if (Mathf.Abs(along) < 1e-6f) {
				enter = 0;
				return false;
			}
			enter = -(Dot(ray.origin, normal) + distance) / along;
			return enter > 0;
		}

		static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
	}
}
