using UnityEngine;

/// <summary>
/// Moves the local position to a target. Without a target it moves nothing and serves as a timer.
/// </summary>
public class DMoveTween : DTween {
	Vector3 from, to;
	bool hasFrom, hasTo;

	/// <summary>
	/// Moves from where the object is when the tween starts to this local position.
	/// </summary>
	public void moveTo(Vector3 position) {
		to = position;
		hasTo = true;
	}

	/// <summary>
	/// Moves by this offset from where the object is now.
	/// </summary>
	public void moveToRelative(Vector3 offset) {
		moveTo(transform.localPosition + offset);
	}

	/// <summary>
	/// Puts the object at this offset now and moves it back to where it was.
	/// </summary>
	public void moveFromRelative(Vector3 offset) {
		moveTo(transform.localPosition);
		from = transform.localPosition + offset;
		hasFrom = true;
		transform.localPosition = from;
	}

	protected override void Begin() {
		if (!hasFrom) from = transform.localPosition;
		if (!hasTo) to = from;
	}

	protected override void Apply(float t) {
		transform.localPosition = from + (to - from) * t;
	}
}
