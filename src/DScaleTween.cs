using UnityEngine;

/// <summary>
/// Scales the local scale to a target.
/// </summary>
public class DScaleTween : DTween {
	Vector3 from, to;
	bool hasFrom, hasTo;

	/// <summary>
	/// Scales from the scale the object has when the tween starts to this one.
	/// </summary>
	public void scaleTo(Vector3 scale) {
		to = scale;
		hasTo = true;
	}

	/// <summary>
	/// Gives the object this scale now and scales it back to the one it had.
	/// </summary>
	public void scaleFrom(Vector3 scale) {
		scaleTo(transform.localScale);
		from = scale;
		hasFrom = true;
		transform.localScale = from;
	}

	protected override void Begin() {
		if (!hasFrom) from = transform.localScale;
		if (!hasTo) to = from;
	}

	protected override void Apply(float t) {
		transform.localScale = from + (to - from) * t;
	}
}
