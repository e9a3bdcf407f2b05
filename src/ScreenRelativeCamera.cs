/*
 * Fits an orthographic camera to a design area of defaultOrthographicSize times ratioX by ratioY
 * world units. It records, in shared static fields, half the gap between that area and the actual
 * view. UpdateStats computes everything, in play mode from Awake and in the editor every frame
 * without rescaling the camera. RepositionNow then shifts anchored objects by those gaps so they
 * stay near the visible edges.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScreenRelativeCamera : MonoBehaviour {
	
	
	public  float ratioX = 3;
	public float ratioY = 2;
	
	public float defaultOrthographicSize = 6.666f;
	public bool scaleCamera = true;
	public float _defaultWidth;
	public float _defaultHeight;
	
	public float newDirtyWidth;
	public float newDirtyHeight;
	
	/// <summary>
	/// Half the difference per side between design and visible size, positive when the view is
	/// smaller. They are static, so the last camera to update sets them for all.
	/// </summary>
	public static float lostWorldUnitsWidth;
	public static float lostWorldUnitsHeight;
	
	public float newHeight;
	public float newWidth;
	
	/// <summary>
	/// Each call adds the shift again: top anchors move down, left anchors move right, and so on,
	/// while CENTER stays put.
	/// </summary>
	public static void RepositionNow(ScreenRelativePosition target) {

		if (target.anchor == ScreenRelativePosition.Anchor.TOP_LEFT) {
			target.transform.position += new Vector3(ScreenRelativeCamera.lostWorldUnitsWidth, -ScreenRelativeCamera.lostWorldUnitsHeight, 0);
		} else if (target.anchor == ScreenRelativePosition.Anchor.TOP_CENTER) {
			target.transform.position += new Vector3(0, -ScreenRelativeCamera.lostWorldUnitsHeight, 0);
		} else if (target.anchor == ScreenRelativePosition.Anchor.TOP_RIGHT) {
			target.transform.position += new Vector3(-ScreenRelativeCamera.lostWorldUnitsWidth, -ScreenRelativeCamera.lostWorldUnitsHeight, 0);
		} else if (target.anchor == ScreenRelativePosition.Anchor.RIGHT_CENTER) {
			target.transform.position += new Vector3(-ScreenRelativeCamera.lostWorldUnitsWidth, 0, 0);
		} else if (target.anchor == ScreenRelativePosition.Anchor.BOTTOM_RIGHT) {
			target.transform.position += new Vector3(-ScreenRelativeCamera.lostWorldUnitsWidth, ScreenRelativeCamera.lostWorldUnitsHeight, 0);
		} else if (target.anchor == ScreenRelativePosition.Anchor.BOTTOM_CENTER) {
			target.transform.position += new Vector3(0, ScreenRelativeCamera.lostWorldUnitsHeight, 0);
		} else if (target.anchor == ScreenRelativePosition.Anchor.BOTTOM_LEFT) {
			target.transform.position += new Vector3(ScreenRelativeCamera.lostWorldUnitsWidth, ScreenRelativeCamera.lostWorldUnitsHeight, 0);
		} else if (target.anchor == ScreenRelativePosition.Anchor.LEFT_CENTER) {
			target.transform.position += new Vector3(ScreenRelativeCamera.lostWorldUnitsWidth, 0, 0);
		} else if (target.anchor == ScreenRelativePosition.Anchor.CENTER) {
			
		}
	}

	
	public void Awake() {
		UpdateStats(Application.isPlaying); 
		
		// In play mode, a view more than 0.1 narrower than the design width turns scaling on and
		// recomputes.
		if (newWidth < _defaultWidth-.1f && Application.isPlaying) {
			scaleCamera = true;
			UpdateStats(Application.isPlaying); 
		}
	}
	
	void Start() {
		
	}
	
	public void Update() {
		if (!Application.isPlaying) UpdateStats(false);
	}
	
	
	void UpdateStats(bool runTime) {
		// With the defaults, the area is 6.666 * 2 = 13.33 tall by 6.666 * 3 = 20 wide, a 3:2
		// area.
		_defaultHeight = defaultOrthographicSize * ratioY;
		_defaultWidth  = defaultOrthographicSize * ratioX;
		
		if (scaleCamera && runTime) {
			var defRatio = ratioX / ratioY;
			// Divided as floats, so 1280x720 gives 1.78.
			var resRatio = ((float)camera.pixelWidth / camera.pixelHeight);
			var ratioScale = resRatio / defRatio;
			// This equals size * (2 - ratioScale): 1280x720 against 3:2 gives a ratioScale of
			// 1.185 and a size near 5.43, so wider screens get a smaller size.
			camera.orthographicSize = defaultOrthographicSize + (defaultOrthographicSize - (defaultOrthographicSize * ratioScale));
		}

		newWidth = (camera.orthographicSize * (((float)camera.pixelWidth / camera.pixelHeight) * ratioY));
		newHeight = newWidth * (1 / ratioX) * 2 ;
		
		float impOrthographicSize = camera.orthographicSize * 2;
		float worldUnitsPerScreenPixel = impOrthographicSize / camera.pixelHeight;
		
		// The true view is 2 * orthographicSize tall and that times the aspect wide, which is
		// 19.31 by 10.86 in the example above.
		newDirtyWidth =  worldUnitsPerScreenPixel * camera.pixelWidth;
		newDirtyHeight = worldUnitsPerScreenPixel * camera.pixelHeight;
		
		// With those numbers, (20 - 19.31) / 2 = 0.34 and (13.33 - 10.86) / 2 = 1.23.
		lostWorldUnitsWidth = ((_defaultWidth - newDirtyWidth) * 0.5f);
		lostWorldUnitsHeight = ((_defaultHeight - newDirtyHeight) * 0.5f);
	}
	
	void OnDrawGizmos(){
		Gizmos.color = new Color(1,0,0,0.3f);
		Gizmos.DrawCube(transform.position, new Vector3(_defaultWidth, _defaultHeight, 1));

		Gizmos.color = new Color(0,1,0,0.3f);
		Gizmos.DrawCube(transform.position, new Vector3(newWidth, newHeight, 1));
		
		Gizmos.color = new Color(0,0,1,0.1f);
		Gizmos.DrawCube(transform.position, new Vector3(newDirtyWidth, newDirtyHeight, 1));
	}
}
