/*
 * Turns raw pointer events into InputAction notifications for listeners, plus a separate click
 * event on release when the input counts as a click. Nothing is sent while the component is
 * disabled. MatchBoxCollider fits an attached BoxCollider to the bounds that QuadData.Bounds
 * reports.
 */
using UnityEngine;

public class InputElement : MonoBehaviour {

	public enum InputAction {
		UP,
		DOWN,
		MOVE, 
		OUT,
		CANCELLED,
		// Names that callers use for the values above.
		CLICK = UP, Click = UP, Clicked = UP, Up = UP, Release = UP, End = UP, StopInput = UP, DragFinished = UP,
		Down = DOWN, Start = DOWN,
	}

	public delegate void OnInputAction(InputElement element, InputAction action, IInput input);

	public event OnInputAction inputAction;

	public delegate void OnClickAction(InputElement element, IInput input);
	
	public event OnClickAction clickAction;

	public bool removeOnOut = true;

	/// <summary>
	/// Follows OnEnable and OnDisable; SendAction and the click check both read it.
	/// </summary>
	private bool isAlive = true;

	private void OnEnable() {
		isAlive = true;
	}

	private void OnDisable() {
		isAlive = false;
	}

	protected virtual void OnDestroy() {
		// Drops all inputAction subscribers.
		inputAction = null;
	}
	    
	public virtual void OnNewInput(IInput input) {
		SendAction(InputAction.DOWN, input);
	}

	public virtual void OnCancelInput(IInput input) {
		SendAction(InputAction.CANCELLED, input);
	}

	
	public virtual void OnInputUp(IInput input) {
		SendAction(InputAction.UP, input);
		
		// Checked after the UP handlers have run, so a handler that disables this object also
		// stops the click.
		if(isAlive && input.IsConsideredClick()) {
			if(clickAction != null) {
				clickAction(this, input);
			}
		}
	}
	
	
	public virtual void OnInputMoveOut(IInput input) {
		SendAction(InputAction.OUT, input);
	}

	
	public virtual void OnInputMove(IInput input) {
		SendAction(InputAction.MOVE, input);		
	}
	

	private void SendAction(InputAction action, IInput input) {
		if(!isAlive) {
			return;
		}		
		
		if(inputAction != null) {
			inputAction(this, action, input);
		}
	}
	
	[ContextMenu("Match Box Collider Size")]
	public void MatchBoxCollider() {
		// Inspector menu entry; it uses no padding.
		MatchBoxCollider(0);
	}
	
	
	public void MatchBoxCollider(float padding) {
		BoxCollider collider = gameObject.GetComponent<BoxCollider>();
		
		if(collider == null){
			return;
		}
		Vector3 size;
		Vector3 offset;
		QuadData.Bounds(transform, out size, out offset, padding);
		
		// Infinite components become 0 so the collider is never given an infinite size.
		size = new Vector3(float.IsInfinity(size.x) ? 0 : size.x, float.IsInfinity(size.y) ? 0 : size.y, float.IsInfinity(size.z) ? 0 : size.z);
		collider.size = size;
		collider.center = offset;
	}
	
}
