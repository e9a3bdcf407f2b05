using UnityEngine;

/// <summary>
/// Helpers on vectors.
/// </summary>
public static class VectorExtensions {
	/// <summary>
	/// A copy with x replaced.
	/// </summary>
	public static Vector3 SetX(this Vector3 v, float x) {
		v.x = x;
		return v;
	}
}
