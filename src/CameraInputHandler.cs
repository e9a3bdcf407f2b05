using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a camera and hands each pointer to the InputElement it went down on: down, moves, out,
/// up or cancel. No input device sends anything here, so pointers come in through InputDown,
/// InputMove and InputUp; a disabled handler takes no new pointer.
/// </summary>
public class CameraInputHandler : MonoBehaviour {
	/// <summary>
	/// The pointers held down, by id, with the element each went down on.
	/// </summary>
	private Dictionary<int, KeyValuePair<IInput, InputElement>> inputs = new Dictionary<int, KeyValuePair<IInput, InputElement>>();

	public bool isRenderingPaused { get; private set; }

	protected virtual void Awake() {
	}

	protected virtual void OnDestroy() {
		ClearInputs();
	}

	public void InputDown(IInput input, InputElement element) {
		if (!enabled || element == null) {
			return;
		}
		inputs[input.getId()] = new KeyValuePair<IInput, InputElement>(input, element);
		element.OnNewInput(input);
	}

	/// <summary>
	/// over is the element under the pointer now. Moving off its element tells the element, which
	/// then loses the pointer if its removeOnOut is set.
	/// </summary>
	public void InputMove(IInput input, InputElement over) {
		KeyValuePair<IInput, InputElement> held;
		if (!inputs.TryGetValue(input.getId(), out held)) {
			return;
		}
		if (held.Value == over) {
			held.Value.OnInputMove(input);
			return;
		}
		held.Value.OnInputMoveOut(input);
		if (held.Value.removeOnOut) {
			inputs.Remove(input.getId());
		}
	}

	public void InputUp(IInput input) {
		KeyValuePair<IInput, InputElement> held;
		if (!inputs.TryGetValue(input.getId(), out held)) {
			return;
		}
		inputs.Remove(input.getId());
		held.Value.OnInputUp(input);
	}

	/// <summary>
	/// Each held pointer reports a move to its element once a frame, as a drag does.
	/// </summary>
	public void UpdateInputs() {
		foreach (var held in new List<KeyValuePair<IInput, InputElement>>(inputs.Values)) {
			if (held.Value) {
				held.Value.OnInputMove(held.Key);
			}
		}
	}

	/// <summary>
	/// Drops every held pointer; each element is told that its input was cancelled.
	/// </summary>
	public void ClearInputs() {
		var held = new List<KeyValuePair<IInput, InputElement>>(inputs.Values);
		inputs.Clear();
		foreach (var pair in held) {
			if (pair.Value) {
				pair.Value.OnCancelInput(pair.Key);
			}
		}
	}

	/// <summary>
	/// Nothing is drawn here; the flag is kept for what reads it back.
	/// </summary>
	public void PauseRendering(bool paused) {
		isRenderingPaused = paused;
	}
}
