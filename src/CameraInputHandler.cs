using UnityEngine;

/// <summary>
/// Sits on a camera and would hand each pointer to the InputElement it went down on. No input
/// device sends anything here, so no pointer is ever held: there is none to update or cancel.
/// </summary>
public class CameraInputHandler : MonoBehaviour {
	protected virtual void Awake() {
	}

	protected virtual void OnDestroy() {
	}

	/// <summary>
	/// Each held pointer would report a move to its element once a frame, as a drag does.
	/// </summary>
	public void UpdateInputs() {
	}

	/// <summary>
	/// Would drop every held pointer, telling each element that its input was cancelled.
	/// </summary>
	public void ClearInputs() {
	}

	/// <summary>
	/// Nothing is drawn here.
	/// </summary>
	public void PauseRendering(bool paused) {
	}
}
