// Stand-in for the Unity engine's Physics: rays against the BoxColliders of active objects; there are no rigid
// bodies and no other shapes.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Physics {
		/// <summary>
		/// Every box that the ray enters, or starts in, with its distance along the ray. A box is its collider's center
		/// and size in its transform's space, placed by the transform's position, rotation and scale.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray) {
			var hits = new List<RaycastHit>();
			foreach (var go in GameObject.all) {
				if (!go.activeInHierarchy) continue;
				foreach (var box in go.GetComponents<BoxCollider>()) {
					float distance;
					if (Hits(ray, box, out distance)) hits.Add(new RaycastHit { collider = box, distance = distance });
				}
			}
			return hits.ToArray();
		}

		/// <summary>
		/// The ray is taken into the box's space, where a point along it keeps its distance from the origin.
		/// </summary>
		static bool Hits(Ray ray, BoxCollider box, out float distance) {
			Transform t = box.transform;
			Quaternion r = t.rotation, back = new Quaternion(-r.x, -r.y, -r.z, r.w);
			Vector3 s = t.lossyScale, unscale = new Vector3(1 / s.x, 1 / s.y, 1 / s.z);
			Vector3 o = Vector3.Scale(unscale, back * (ray.origin - t.position)), d = Vector3.Scale(unscale, back * ray.direction);
			float near = 0, far = float.PositiveInfinity;
			distance = 0;
			if (!Slab(o.x, d.x, box.center.x, box.size.x, ref near, ref far)
				|| !Slab(o.y, d.y, box.center.y, box.size.y, ref near, ref far)
				|| !Slab(o.z, d.z, box.center.z, box.size.z, ref near, ref far)) return false;
			distance = near;
			return true;
		}

		/// <summary>
		/// Narrows [near, far] to the stretch of the ray that lies within the box along one of its axes.
		/// </summary>
		static bool Slab(float origin, float direction, float center, float size, ref float near, ref float far) {
			float low = center - Math.Abs(size) / 2, high = center + Math.Abs(size) / 2;
			if (direction == 0) return origin >= low && origin <= high;
			float a = (low - origin) / direction, b = (high - origin) / direction;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}
	}
}
