/*
 * Flips the global sound flag on each accepted click and labels the button "SOUND ON" or "SOUND
 * OFF" to match, setting the first label in Start.
 */
using UnityEngine;

[RequireComponent(typeof(InputElement))]
public class SoundToggleButton : MonoBehaviour
{
	public TextMesh textMesh;

	public InputElement input
	{
		get
		{
			return GetComponent<InputElement>();
		}
	}
	
	void Start()
	{
		UpdateDisplay();
	}
	
	void OnEnable()
	{
		input.inputAction += HandleInputAction;
	}
	
	void OnDisable()
	{
		input.inputAction -= HandleInputAction;
	}

	void UpdateDisplay()
	{
		textMesh.text = "SOUND " + (LanmeLinNotificationManager.soundOn ? "ON" : "OFF");
	}

	void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action != InputElement.InputAction.Click || !input.IsConsideredClick())
			return;

		// The flag is static on LanmeLinNotificationManager, so every toggle button reads the same
		// state.
		LanmeLinNotificationManager.soundOn = !LanmeLinNotificationManager.soundOn;
		UpdateDisplay();
	}
}
