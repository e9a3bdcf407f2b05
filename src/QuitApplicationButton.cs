/*
 * Quits the application on any Click action from the attached InputElement, without checking
 * IsConsideredClick.
 */
using UnityEngine;

[RequireComponent(typeof(InputElement))]
public class QuitApplicationButton : MonoBehaviour
{
    public GameObject androidOnly;

	public InputElement input
	{
		get
		{
			return GetComponent<InputElement>();
		}
	}
	
	void OnEnable()
	{
        input.inputAction += HandleInputAction;
	}
	
	void OnDisable()
	{
        input.inputAction -= HandleInputAction;
	}

    void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.Click)
		{
            // Application.Quit has no effect while running in the Unity editor.
            Application.Quit();
		}
	}
}
