using UnityEngine;

/// <summary>
/// Marks an object to be shifted once in Start by the camera's lost edge amounts, according to its
/// anchor. Only in play mode, as the editor would add the shift again each time Start runs there.
/// </summary>
[ExecuteInEditMode]
public class ScreenRelativePosition : MonoBehaviour {

	public enum Anchor {
		TOP_LEFT,
		TOP_CENTER,
		TOP_RIGHT,
		LEFT_CENTER,
		BOTTOM_LEFT,
		BOTTOM_CENTER,
		BOTTOM_RIGHT,
		RIGHT_CENTER,
		CENTER
	}
	
	public Vector3 screenPosition;
	
	public Anchor anchor ;
	

	
	public void Start() {
		if (Application.isPlaying) ScreenRelativeCamera.RepositionNow(this);
	}

	private Camera GetCamera() {
		// Assumes a ScreenRelativeCamera exists. If none does, cameraScript is null and the next
		// line throws.
		ScreenRelativeCamera cameraScript = FindObjectOfType(typeof(ScreenRelativeCamera)) as ScreenRelativeCamera;
		Camera theCamera = cameraScript.camera;
		
		if (!theCamera) theCamera = Camera.current;
		
		if (theCamera == null) {
			// The loop keeps the last orthographic camera in the list, or leaves the result null
			// if there is none.
			foreach(Camera thisCamera in Camera.allCameras) {
				theCamera = thisCamera.orthographic ? thisCamera : theCamera;
			}
		}

		return theCamera;
	}
	
}
