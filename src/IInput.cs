using UnityEngine;

/// <summary>
/// One pointer, a finger or the mouse, as its camera input handler follows it.
/// </summary>
public interface IInput {
	/// <summary>
	/// The pointer's screen position now.
	/// </summary>
	Vector2 GetPosition();

	/// <summary>
	/// True when the pointer was released without having been dragged away from where it went down.
	/// </summary>
	bool IsConsideredClick();

	/// <summary>
	/// The handler that follows this pointer.
	/// </summary>
	CameraInputHandler GetInputCamera();
}
