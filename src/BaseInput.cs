using UnityEngine;

/// <summary>
/// What a mouse and a finger have in common: the handler that follows the pointer and where it
/// went down, from which a release counts as a click.
/// </summary>
public abstract class BaseInput : IInput {
	/// <summary>
	/// How far, in pixels, a pointer may move between going down and its release for a click.
	/// </summary>
	public const float ClickDistance = 20f;

	readonly Vector2 startPosition;
	readonly CameraInputHandler camera;

	protected BaseInput(Vector2 startPosition, CameraInputHandler camera) {
		this.startPosition = startPosition;
		this.camera = camera;
	}

	public abstract int getId();

	public abstract Vector2 GetPosition();

	public bool IsConsideredClick() {
		Vector2 p = GetPosition();
		float dx = p.x - startPosition.x, dy = p.y - startPosition.y;
		return dx * dx + dy * dy <= ClickDistance * ClickDistance;
	}

	public CameraInputHandler GetInputCamera() {
		return camera;
	}
}
