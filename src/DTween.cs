using System;
using UnityEngine;

/// <summary>
/// Base of the tweens added with AddComponent: after delay it runs for duration seconds, eased,
/// then raises onComplete once and removes itself. Callers may set the fields after adding it, as
/// the values are read when it runs.
/// </summary>
public abstract class DTween : MonoBehaviour {
	public enum Easing { LINEAR, EASEOUTSINE, EASEOUTBACK }

	public Easing easing;
	public float duration = 1f;
	public float delay;
	public event Action onComplete;

	float elapsed;
	bool begun;

	/// <summary>
	/// Takes the start values when the delay is over.
	/// </summary>
	protected abstract void Begin();

	/// <summary>
	/// Sets the transform at eased progress t (0 at the start, 1 at the end; EASEOUTBACK passes 1).
	/// </summary>
	protected abstract void Apply(float t);

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) {
			begun = true;
			Begin();
		}
		float t = duration > 0 ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		Apply(Ease(t));
		if (t < 1f) return;
		Destroy(this);
		if (onComplete != null) onComplete();
	}

	float Ease(float t) {
		switch (easing) {
		case Easing.EASEOUTSINE:
			return Mathf.Sin(t * Mathf.PI / 2f);
		case Easing.EASEOUTBACK:
			const float s = 1.70158f;
			t -= 1f;
			return 1f + (s + 1f) * t * t * t + s * t * t;
		default:
			return t;
		}
	}

	/// <summary>
	/// An onComplete handler that destroys the tweened GameObject.
	/// </summary>
	public void completeDestroy() {
		Destroy(gameObject);
	}
}
