using System;
using System.Collections.Generic;

/// <summary>
/// A camera input handler that every window can reach: all of them are switched on and off
/// together, found by predicate, and carry tags such as "MainGUI".
/// </summary>
public class GlobalCameraInputHandler : CameraInputHandler {
	private static List<GlobalCameraInputHandler> all = new List<GlobalCameraInputHandler>();

	/// <summary>
	/// Static, so handlers made later start in the current state.
	/// </summary>
	private static bool inputEnabled = true;

	public string[] tags = new string[0];

	public static bool isEnabled() {
		return inputEnabled;
	}

	public static void SetEnabled(bool on) {
		inputEnabled = on;
		all.ForEach(handler => handler.enabled = on);
	}

	public static List<GlobalCameraInputHandler> FindAll(Predicate<GlobalCameraInputHandler> match) {
		return all.FindAll(match);
	}

	/// <summary>
	/// Lets each enabled handler pass its held pointers on, in the order they were made.
	/// </summary>
	public static void UpdateNow() {
		all.FindAll(handler => handler.enabled).ForEach(handler => handler.UpdateInputs());
	}

	public bool HasTag(string tag) {
		return Array.IndexOf(tags, tag) >= 0;
	}

	protected override void Awake() {
		base.Awake();
		all.Add(this);
		enabled = isEnabled();
	}

	protected override void OnDestroy() {
		base.OnDestroy();
		all.RemoveAll(handler => ReferenceEquals(handler, this));
	}
}
