// Stand-in for the Unity engine's Transform: parent, children, position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Positions compose through the parents' positions and scales; rotation is kept and read back.
	/// </summary>
	public class Transform : Component, IEnumerable {
		Transform _parent;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return _parent; }
			set { SetParent(value); }
		}

		/// <summary>
		/// Keeps the local position, so the world position moves; Unity's SetParent keeps the world
		/// position by default.
		/// </summary>
		public void SetParent(Transform p) {
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform Find(string name) {
			foreach (var c in children) if (c.gameObject.name == name) return c;
			return null;
		}

		public Transform FindChild(string name) {
			return Find(name);
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		public Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			// Sets the local rotation even under a parent, whereas Unity sets the world rotation.
			set { localRotation = value; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		/// <summary>
		/// Rotation is not applied here, unlike Unity.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) {
			return position + Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			var s = lossyScale;
			var d = p - position;
			return new Vector3(s.x != 0 ? d.x / s.x : 0, s.y != 0 ? d.y / s.y : 0, s.z != 0 ? d.z / s.z : 0);
		}

		public void LookAt(Transform target, Vector3 worldUp) {
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}
}
