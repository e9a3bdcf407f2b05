/*
 * Instantiates the resource at path window each time target reports UP, which every release
 * raises, whether it counts as a click or not.
 */
using UnityEngine;

public class LoadResourceAction : MonoBehaviour {
	public InputElement target;
	public string window;

	public void Start() {
		target.inputAction += OnInputAction;
	}

	public void OnDestroy() {
		target.inputAction -= OnInputAction;
	}
	
	public void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.UP) {
			Instantiate(Resources.Load(window));
		}
	}
}
