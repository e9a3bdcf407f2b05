// Stands for the Triangulator script that ComplexSpriteData calls (outside code): a small working
// replacement that cuts a simple polygon into triangles by ear clipping.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Takes the points of a simple polygon, in either winding, and gives triangles as index triples
/// into those points, each wound the same way as the polygon.
/// </summary>
public class Triangulator {
	readonly Vector2[] points;

	public Triangulator(Vector2[] points) {
		this.points = points;
	}

	public int[] Triangulate() {
		var triangles = new List<int>();
		var left = new List<int>();
		for (int i = 0; i < points.Length; i++) left.Add(i);
		float winding = Area() >= 0 ? 1 : -1;
		while (left.Count > 3) {
			int ear = FindEar(left, winding);
			if (ear < 0) break;
			int n = left.Count;
			triangles.Add(left[(ear + n - 1) % n]);
			triangles.Add(left[ear]);
			triangles.Add(left[(ear + 1) % n]);
			left.RemoveAt(ear);
		}
		if (left.Count == 3) triangles.AddRange(left);
		return triangles.ToArray();
	}

	/// <summary>
	/// Twice the signed area: positive when the points go anticlockwise.
	/// </summary>
	float Area() {
		float a = 0;
		for (int i = 0, j = points.Length - 1; i < points.Length; j = i++) {
			a += points[j].x * points[i].y - points[i].x * points[j].y;
		}
		return a;
	}

	/// <summary>
	/// A corner that turns the polygon's way and holds no other remaining point is an ear.
	/// </summary>
	int FindEar(List<int> left, float winding) {
		int n = left.Count;
		for (int i = 0; i < n; i++) {
			Vector2 a = points[left[(i + n - 1) % n]], b = points[left[i]], c = points[left[(i + 1) % n]];
			if (Cross(a, b, c) * winding <= 0) continue;
			bool empty = true;
			for (int k = 0; k < n && empty; k++) {
				if (k == i || k == (i + 1) % n || k == (i + n - 1) % n) continue;
				Vector2 p = points[left[k]];
				empty = !(Cross(a, b, p) * winding >= 0 && Cross(b, c, p) * winding >= 0 && Cross(c, a, p) * winding >= 0);
			}
			if (empty) return i;
		}
		return -1;
	}

	static float Cross(Vector2 a, Vector2 b, Vector2 c) {
		return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
	}
}
