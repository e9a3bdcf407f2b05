using UnityEngine;

/// <summary>
/// A point that a MenuSelector can point at: its id, the side its pointers show on (with their
/// positions), the object told Highlight and Unhighlight, and the transform the selector moves
/// under.
/// </summary>
public class MenuSelectorPoint : MonoBehaviour {
	public string id;
	public MenuSelectorPointType type;
	public GameObject coreObj;
	public Transform parent;
	public Transform leftPos;
	public Transform rightPos;

	/// <summary>
	/// A point can be chosen while it is enabled and its object is active.
	/// </summary>
	public bool IsActive() {
		return isActiveAndEnabled;
	}
}
