/*
 * Sizes an orthographic camera each frame and writes its visible area into the inherited
 * padded-rect fields. The camera is rescaled to meet minWidth, minHeight and maxHeight. Width and
 * height are then taken from the view, with any excess over maxWidth or maxHeight split into equal
 * padding on both sides.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(Camera))]
public class CameraPaddedRect : PaddedRect {
	
	public float minWidth;
	public float minHeight;
	public float orthgraphicSize;
	
	public float maxWidth = float.MaxValue;
	public float maxHeight = float.MaxValue;

    /// <summary>
    /// The view is 2 * orthographicSize tall, so cameraHeight always equals that.
    /// </summary>
    public float worldUnitsPerScreenPixel {
        get {
            float viewHeight = this.camera.orthographicSize * 2;
            return viewHeight / camera.pixelHeight;
		}
	}
	
	public float cameraWidth {
		get {
			return worldUnitsPerScreenPixel * camera.pixelWidth;
		}
	}
	
	public float cameraHeight {
		get {
            return worldUnitsPerScreenPixel * camera.pixelHeight;
		}
	}
	
	private void LateUpdate() {
		// A value at or below 0.1 keeps the camera's own size and switches off every clamp below.
		if (orthgraphicSize > .1f) camera.orthographicSize = orthgraphicSize;
		
		
		if (cameraWidth < minWidth && orthgraphicSize > 0.1f) {
			// This is negative when the view is too narrow, so the size becomes size * minWidth /
			// cameraWidth: width 10, minimum 12 and size 5 give -0.2 and a new size of 6.
			var currentCamPercent = (cameraWidth - minWidth) / cameraWidth;
			var newCamSize = camera.orthographicSize - camera.orthographicSize * currentCamPercent;
			camera.orthographicSize = newCamSize;
		}
		
		if (cameraHeight < minHeight && orthgraphicSize > 0.1f) {
			var currentCamPercent = (cameraHeight - minHeight) / cameraHeight;
			var newCamSize = camera.orthographicSize - camera.orthographicSize * currentCamPercent;
			camera.orthographicSize = newCamSize;
		} 
		
		
		// Checked last, so it wins over the minimums when both cannot hold.
		if (cameraHeight > maxHeight && orthgraphicSize > 0.1f) {
			var currentCamPercent = (cameraHeight - maxHeight) / cameraHeight;
			var newCamSize = camera.orthographicSize - camera.orthographicSize * currentCamPercent;
			camera.orthographicSize = newCamSize;
		} 
		width = -cameraWidth;
        height = -cameraHeight;
        // With width 24 and maxWidth 20 there are 2 units on each side, and width ends as -24 + 4
        // = -20.
        leftAmount = rightAmount = cameraWidth > maxWidth ? (cameraWidth - maxWidth) * 0.5f : 0;
        bottomAmount = topAmount = cameraHeight > maxHeight ? (cameraHeight - maxHeight) * 0.5f : 0;
        width += leftAmount + rightAmount;
        height += bottomAmount + topAmount;
	}

    protected override void OnDrawGizmos() {
        base.OnDrawGizmos();
        Gizmos.color = Color.grey;
        Gizmos.DrawWireCube(transform.position, new Vector3(width, height, 0.1f));
    }
}
