using UnityEngine;

/// <summary>
/// Measures the quads drawn under a transform. A quad is the unit square of a transform that has a
/// Renderer, centred on it in its x and y.
/// </summary>
public static class QuadData {
	/// <summary>
	/// Size and centre (offset) of the box round the quads of t and its children, in t's local
	/// space, grown by padding on each side in x and y. With no quads the size is negative
	/// infinity and the offset zero.
	/// </summary>
	public static void Bounds(Transform t, out Vector3 size, out Vector3 offset, float padding = 0) {
		var min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
		var max = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
		foreach (var quad in t.GetComponentsInChildren<Renderer>()) {
			for (int corner = 0; corner < 4; corner++) {
				var world = quad.transform.TransformPoint(new Vector3(corner % 2 == 0 ? -0.5f : 0.5f, corner < 2 ? -0.5f : 0.5f, 0));
				var p = t.InverseTransformPoint(world);
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
		size = max - min + new Vector3(padding * 2, padding * 2, 0);
		offset = float.IsInfinity(min.x) ? Vector3.zero : (min + max) / 2;
	}
}
