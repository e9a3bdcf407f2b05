/*
 * A checkbox whose selected state is the active state of the tick object, flipped on each accepted
 * click.
 */
using UnityEngine;

[RequireComponent(typeof(InputElement))]
public class TickBox : MonoBehaviour 
{
	public GameObject tick;

	public InputElement input
	{
		get
		{
			return GetComponent<InputElement>();
		}
	}

	public bool selected
	{
		get
		{
			// No separate field backs this, so activating or deactivating tick elsewhere changes
			// selected too.
			return tick.activeSelf;
		}

		set
		{
			tick.SetActive(value);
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
		// Re-applies the current value to the tick without changing it.
		selected = selected;
	}

	void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action != InputElement.InputAction.Click || !input.IsConsideredClick())
			return;

		selected = !selected;
		UpdateDisplay();
	}
}
