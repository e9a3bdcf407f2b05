// Stand-in for the Unity engine's Camera: holds its settings and turns screen points into rays; nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Its view covers the whole Screen; a perspective camera sees 60 degrees from bottom to top.
	/// </summary>
	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5f;

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>
		/// The camera rendering now; nothing renders here.
		/// </summary>
		public static Camera current { get { return null; } }

		public static Camera[] allCameras {
			get {
				var list = new List<Camera>();
				foreach (var go in GameObject.all) {
					foreach (var c in go.GetComponents<Camera>()) if (c.isActiveAndEnabled) list.Add(c);
				}
				return list.ToArray();
			}
		}

		/// <summary>
		/// Viewport (0,0) to (1,1) spans the view in front of the camera, as an orthographic camera
		/// sees it; z is the distance along the view.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position) {
			var d = position - transform.position;
			float aspect = (float)pixelWidth / pixelHeight;
			return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			float aspect = (float)pixelWidth / pixelHeight;
			return transform.position + new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float x = position.x / pixelWidth * 2f - 1f, y = position.y / pixelHeight * 2f - 1f;
			float aspect = (float)pixelWidth / pixelHeight;
			Quaternion r = transform.rotation;
			Vector3 right = r * new Vector3(1, 0, 0), up = r * Vector3.up, forward = r * Vector3.forward;
			if (orthographic) {
				return new Ray(transform.position + right * (x * orthographicSize * aspect) + up * (y * orthographicSize), forward);
			}
			float tan = (float)Math.Tan(Math.PI / 6);
			return new Ray(transform.position, forward + right * (x * tan * aspect) + up * (y * tan));
		}
	}
}
