/*
 * Builds a flat mesh from outline points given in 0..1 texture space. The Triangulator supplies
 * triangle indices, each point becomes a vertex centered on the origin and scaled by texture size
 * times pixelScale, and its UV is remapped into the atlas rectangle when an atlas is set.
 */
using System;
using UnityEngine;

[Serializable]
public class ComplexSpriteData
{
	public Texture2D texture;
	public Vector2[] points;
	public ComplexSpriteAtlas atlas;
	public float pixelScale = 0.0012f;
	
	public Mesh Generate() {
		Triangulator triangulator = new Triangulator(points);
		int[] triangles = triangulator.Triangulate();
		float realWidth = texture.width * pixelScale;
		float realHeight = texture.height * pixelScale;
		
		float awidth = texture.width;
		float aheight = texture.height;
		float aspect = awidth / aheight;
		float aspect2 = aheight / awidth; 
		
		Vector3[] vertices = new Vector3[points.Length];
		Color[] cols = new Color[points.Length];
		
		Vector2[] uv = new Vector2[points.Length];
		Vector3[] normals = new Vector3[points.Length];
		for (int i = 0; i < points.Length; i ++) {
			// A 1000-pixel-wide texture at pixelScale 0.0012 is 1.2 units wide, so x 0 maps to
			// -0.6 and x 1 to 0.6.
			vertices[i] = new Vector3((points[i].x - 0.5f) * realWidth, (points[i].y - 0.5f) * realHeight, 0);
			normals[i] = new Vector3(0, 0, 1);
			cols[i] = Color.white;
			
			float x = points[i].x;
			float y = points[i].y;
			Rect r = atlas != null ? atlas.Offset(texture) : new Rect(0, 0, 1, 1);

			// With rect (0.5, 0, 0.25, 0.5), point x 0.4 becomes 0.4 * 0.25 + 0.5 = 0.6.
			x *= r.width;
			y *= r.height;
			x += r.x;
			y += r.y;
			uv[i] = new Vector2(x, y);
		}
		
		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uv;
		mesh.colors = cols;
		mesh.normals = normals;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		return mesh;
	}
}
