using UnityEngine;

/// <summary>
/// A view onto content larger than itself. contentExtents is the content's rectangle in the local
/// space of target (the content's transform), boundExtents the view's rectangle in this object's
/// space. A drag on the InputElement of this object moves target, kept so the content covers the
/// view where it can; with a pageWidth, a release settles on the nearest page and pageX is the page
/// shown.
/// </summary>
public class ScrollArea : MonoBehaviour {
	public Transform target;
	public Rect contentExtents;
	public Rect boundExtents;
	public float pageWidth;
	public int pageX { get; private set; }

	InputElement input;
	Vector2 last;

	void OnEnable() {
		input = GetComponent<InputElement>();
		if (input != null) input.inputAction += HandleInputAction;
	}

	void OnDisable() {
		if (input != null) input.inputAction -= HandleInputAction;
	}

	void HandleInputAction(InputElement element, InputElement.InputAction action, IInput pointer) {
		Vector2 p = pointer.GetPosition();
		if (action == InputElement.InputAction.MOVE) {
			Camera camera = pointer.GetInputCamera().camera;
			float unitsPerPixel = 2f * camera.orthographicSize / camera.pixelHeight;
			MoveTo(target.localPosition + new Vector3(p.x - last.x, p.y - last.y, 0) * unitsPerPixel);
		} else if (action == InputElement.InputAction.UP && pageWidth > 0) {
			MoveTo(new Vector3(boundExtents.xMin - contentExtents.xMin - pageX * pageWidth, target.localPosition.y, target.localPosition.z));
		}
		last = p;
	}

	public void ScrollToTop() {
		MoveTo(new Vector3(target.localPosition.x, boundExtents.yMax - contentExtents.yMax, target.localPosition.z));
	}

	/// <summary>
	/// Keeps the content over the view; content smaller than the view sits at its left and top.
	/// </summary>
	void MoveTo(Vector3 position) {
		float left = boundExtents.xMin - contentExtents.xMin, top = boundExtents.yMax - contentExtents.yMax;
		position.x = Mathf.Min(Mathf.Max(position.x, boundExtents.xMax - contentExtents.xMax), left);
		position.y = Mathf.Max(Mathf.Min(position.y, boundExtents.yMin - contentExtents.yMin), top);
		target.localPosition = position;
		if (pageWidth > 0) pageX = Mathf.RoundToInt((left - position.x) / pageWidth);
	}
}
