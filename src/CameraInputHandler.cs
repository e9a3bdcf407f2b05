using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a camera and reads the device each frame: each finger, or the mouse when no finger is
/// down. A pointer that goes down is handed to the nearest InputElement under it, which then gets
/// its moves, out, up or cancel. A disabled handler takes no new pointer.
/// </summary>
public class CameraInputHandler : MonoBehaviour {
	/// <summary>
	/// The pointers held down, by id, with the element each went down on.
	/// </summary>
	private Dictionary<int, KeyValuePair<BaseInput, InputElement>> inputs = new Dictionary<int, KeyValuePair<BaseInput, InputElement>>();

	protected virtual void Awake() {
	}

	protected virtual void OnDestroy() {
	}

	void Update() {
		Touch[] touches = Input.touches;
		foreach (Touch touch in touches) {
			KeyValuePair<BaseInput, InputElement> held;
			if (touch.phase == TouchPhase.Began) {
				InputDown(new TouchInput(touch, this));
			} else if (inputs.TryGetValue(touch.fingerId, out held)) {
				((TouchInput)held.Key).SetTouch(touch);
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					Release(touch.fingerId, touch.phase == TouchPhase.Canceled);
				}
			}
		}
		if (touches.Length == 0) {
			if (Input.GetMouseButtonDown(0)) {
				InputDown(new MouseInput(0, this));
			} else if (Input.GetMouseButtonUp(0)) {
				Release(0, false);
			}
		}
		// OrderedCameraDispatcher updates the global handlers once every Update has run.
		if (!(this is GlobalCameraInputHandler)) {
			UpdateInputs();
		}
	}

	void InputDown(BaseInput input) {
		List<InputElement> under = ElementsUnder(input);
		if (under.Count == 0) {
			return;
		}
		inputs[input.getId()] = new KeyValuePair<BaseInput, InputElement>(input, under[0]);
		under[0].OnNewInput(input);
	}

	/// <summary>
	/// Lets go of the pointer; its element gets the release, or the cancel.
	/// </summary>
	void Release(int id, bool cancelled) {
		KeyValuePair<BaseInput, InputElement> held;
		if (!inputs.TryGetValue(id, out held)) {
			return;
		}
		inputs.Remove(id);
		if (!held.Value) {
			return;
		}
		if (cancelled) {
			held.Value.OnCancelInput(held.Key);
		} else {
			held.Value.OnInputUp(held.Key);
		}
	}

	/// <summary>
	/// The elements whose colliders the ray through the pointer hits, nearest first.
	/// </summary>
	List<InputElement> ElementsUnder(IInput input) {
		var hits = new List<RaycastHit>(Physics.RaycastAll(camera.ScreenPointToRay(input.GetPosition())));
		hits.Sort((a, b) => a.distance.CompareTo(b.distance));
		return hits.ConvertAll(hit => hit.collider.GetComponent<InputElement>()).FindAll(element => element != null);
	}

	/// <summary>
	/// Each held pointer still over its element reports a move to it, as a drag does. Off it, the
	/// element is told so, and loses the pointer if its removeOnOut is set.
	/// </summary>
	public void UpdateInputs() {
		foreach (var held in new List<KeyValuePair<BaseInput, InputElement>>(inputs.Values)) {
			if (!held.Value) {
				continue;
			}
			if (ElementsUnder(held.Key).Contains(held.Value)) {
				held.Value.OnInputMove(held.Key);
			} else {
				held.Value.OnInputMoveOut(held.Key);
				if (held.Value.removeOnOut) {
					inputs.Remove(held.Key.getId());
				}
			}
		}
	}

	/// <summary>
	/// Drops every held pointer; each element is told that its input was cancelled.
	/// </summary>
	public void ClearInputs() {
		foreach (int id in new List<int>(inputs.Keys)) {
			Release(id, true);
		}
	}

	/// <summary>
	/// Switches its camera's rendering off, and back on.
	/// </summary>
	public void PauseRendering(bool paused) {
		camera.enabled = !paused;
	}
}
