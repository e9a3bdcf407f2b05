/*
 * Keeps a camera looking down at the y = 0 ground plane, held distance units back along its
 * forward axis from the ground point under the screen centre, and optionally clamps that point to
 * restrictedBounds. Each LateUpdate either eases toward target or decays momemtum, and then runs
 * the clamp again. Drags move the camera by comparing successive ground hits, with worldPosition
 * holding the previous hit and Vector3.zero meaning there is none yet. HandleInputAction clears
 * that marker on CLICK or DOWN, and forwards every primaryInput action, turned into a map
 * position, to onInputAction subscribers.
 */
using UnityEngine;
using Windows;
using TiledMap;

public class IsoCamera : MonoBehaviour {
	public InputElement primaryInput;
	
	public Transform target;
	public bool restrictView;
	public float distance = 10f;
	public float trackingSpeed = 2f;

	/// <summary>
	/// Rect x maps to world x and Rect y maps to world z; the bounds apply only when restrictView
	/// is set.
	/// </summary>
	public Rect restrictedBounds = new Rect();
	
	Vector3 worldPosition = Vector3.zero;

	public Vector3 momemtum = Vector3.zero;
	private float momemtumDecay = 10f;
	
	public delegate void ISOInputAction(IsoCamera isoCamera, InputElement.InputAction action, IInput input, SubMapPosition mapPosition);
	
	public event ISOInputAction onInputAction;
	
	void LateUpdate() {
		if(this.target != null) {
			this.transform.position = Vector3.Lerp(this.transform.position, this.target.position - (this.transform.forward * distance), Time.deltaTime * trackingSpeed);
		} else {
			// Scales momemtum by 1 - deltaTime × 10, floored at zero. At 60 fps it keeps about 83%
			// each frame, and any frame of 0.1 s or longer zeroes it.
			momemtum *= Mathf.Max(0, 1 - (Time.deltaTime * momemtumDecay));
		}
		
		// Runs after tracking too, so the eased position is rebuilt at exactly distance from the
		// ground point at the screen centre.
		this.RestrictCamera();
	}
	public void RestrictCamera() {
		Vector3 point = this.WorldPlanePosition(new Vector2(Screen.width / 2f, Screen.height / 2f));
		// Example: with xMin 0, xMax 10 and a centre hit at x = 12, x becomes 10; z is clamped to
		// the Rect's yMin..yMax in the same way.
		Vector3 restrictedPoint = new Vector3(
			Mathf.Max(Mathf.Min(point.x, restrictedBounds.xMax), restrictedBounds.xMin),
			point.y,
			Mathf.Max(Mathf.Min(point.z, restrictedBounds.yMax), restrictedBounds.yMin)
		);
		
		this.transform.position = ((restrictView ? restrictedPoint : point) - (this.transform.forward * distance));
	}
	
	void Start() {
		this.RestrictCamera();
	}
	
	private void OnEnable() {
		this.primaryInput.inputAction += HandleInputAction;
	}
	
	private void OnDisable() {
		this.primaryInput.inputAction -= HandleInputAction;
	}
	
	public void MoveToInputPosition(IInput input) {
		Vector3 newWorldPosition = WorldPlanePosition(input.GetPosition());
		// Skips the move on the first sample of a drag, while worldPosition is still the zero
		// marker set by HandleInputAction.
		if(this.worldPosition != Vector3.zero) {
			// Moving by previous hit minus current hit keeps the ground point under the pointer in
			// place: if the hit goes from x 5 to 6, the camera shifts by -1 in x.
			Vector3 move = this.worldPosition - newWorldPosition;
			this.momemtum += move;
			this.transform.position += move;
			this.RestrictCamera();
			Debug.DrawLine(this.worldPosition, this.worldPosition - move, Color.red, 1);
		}
		// Sampled again after the move, because the camera shift changes which ground point lies
		// under the same screen position.
		this.worldPosition = WorldPlanePosition(input.GetPosition());
	}
	
	public void MoveTo(int x, int z) {
		Vector3 newWorldPosition = WorldFromMap(TiledMap.SubMapPosition.FromMap(x, z));
		Debug.Log("MoveTo( " + x + "," + z + ") = " + newWorldPosition);
		Vector3 move = this.worldPosition - newWorldPosition;
		this.transform.position -= move;
		this.RestrictCamera();
		Debug.DrawLine(this.worldPosition, this.worldPosition - move, Color.red, 1);
		this.worldPosition = WorldFromMap(TiledMap.SubMapPosition.FromMap(x, z));
		Debug.Log("MoveTo( " + x + "," + z + ") = " + this.worldPosition);
	}
	
	void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.CLICK || action == InputElement.InputAction.DOWN) {
			// Clearing the previous drag point makes the next MoveToInputPosition start a fresh
			// drag without a jump.
			this.worldPosition = Vector3.zero;
		}
		
		SubMapPosition position = MapFromWorld(this.WorldPlanePosition(input.GetPosition()));
		
		if(this.onInputAction != null) {
			this.onInputAction.Invoke(this, action, input, position);
		}
	}
	
	private Vector3 WorldFromMap(SubMapPosition mapPosition) {
		return new Vector3((float)(mapPosition.subX / SubMapPosition.SubDevision), 0, (float)(mapPosition.subZ / SubMapPosition.SubDevision));
	}
	
	private SubMapPosition MapFromWorld(Vector3 p) {
		// Uses ten sub-map units per world unit, floored, so x 1.25 gives 12 and x -0.05 gives -1.
		return new SubMapPosition(Mathf.FloorToInt(p.x * 10), Mathf.FloorToInt(p.z * 10));
	}
	public SubMapPosition CameraMapCenter() {
		return MapFromWorld(this.WorldPlanePosition(new Vector2(Screen.width / 2f, Screen.height / 2f)));
	}
	
	private Vector3 WorldPlanePosition(Vector2 cameraPoint) {
		Ray ray = this.camera.ScreenPointToRay(cameraPoint);
		float rayDistance = 0;
		Plane worldPlane = new Plane(Vector3.up, Vector3.zero);
		// A ray that is parallel to the y = 0 plane, or points away from it, yields Vector3.zero.
		if(worldPlane.Raycast(ray, out rayDistance)) {
			return ray.GetPoint(rayDistance);
		} else {
			return Vector3.zero;
		}
	}
	
	protected void OnDrawGizmos() {
		if(this.restrictView) {
			Debug.DrawLine(new Vector3(this.restrictedBounds.xMin, 0, this.restrictedBounds.yMin), new Vector3(this.restrictedBounds.xMax, 0, this.restrictedBounds.yMin));
			Debug.DrawLine(new Vector3(this.restrictedBounds.xMax, 0, this.restrictedBounds.yMin), new Vector3(this.restrictedBounds.xMax, 0, this.restrictedBounds.yMax));
			Debug.DrawLine(new Vector3(this.restrictedBounds.xMax, 0, this.restrictedBounds.yMax), new Vector3(this.restrictedBounds.xMin, 0, this.restrictedBounds.yMax));
			Debug.DrawLine(new Vector3(this.restrictedBounds.xMin, 0, this.restrictedBounds.yMax), new Vector3(this.restrictedBounds.xMin, 0, this.restrictedBounds.yMin));
		}
	}
}
