using UnityEngine;

/// <summary>
/// Helpers on floats.
/// </summary>
public static class FloatExtensions {
	/// <summary>
	/// True when the two differ by no more than a float's rounding, as Mathf.Approximately.
	/// </summary>
	public static bool Approximately(this float a, float b) {
		return Mathf.Abs(b - a) < Mathf.Max(1E-06f * Mathf.Max(Mathf.Abs(a), Mathf.Abs(b)), float.Epsilon * 8f);
	}
}
