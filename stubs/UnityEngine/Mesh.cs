// Stand-in for the Unity engine's Mesh: holds its vertices, triangles and the rest; nothing is drawn.
namespace UnityEngine {
	public class Mesh : Object {
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;
		public Color[] colors;
		public Vector3[] normals;

		public void RecalculateNormals() {
		}

		public void RecalculateBounds() {
		}
	}
}
