/*
 * Turns the config into a quad mesh: the crop, a rectangle in the sprite's 0..1 texture space,
 * becomes both the UVs and the corner positions, shifted so the full sprite is centred and scaled
 * by scaleX and scaleY. Awake builds the mesh, and SwapSprite rebuilds it.
 */
using UnityEngine;

/// <summary>
/// Draws one sprite of a collection as a quad mesh: the crop of the sprite, scaleX by scaleY world
/// units, centred on the object.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class GeekSprite : MonoBehaviour {
	public GeekSpriteReference sprite;
	public GeekSpriteConfig config = new GeekSpriteConfig();
	public Mesh mesh { get; private set; } = new Mesh();

	void Awake() {
		RegenerateMesh();
	}

	public void SwapSprite(GeekSpriteReference sprite) {
		SwapSprite(sprite, config);
	}

	public void SwapSprite(GeekSpriteReference sprite, GeekSpriteConfig config) {
		this.sprite = sprite;
		this.config = config;
		RegenerateMesh();
	}

	public void RegenerateMesh() {
		Rect c = config.crop;
		// With scaleX 2, crop x 0..1 gives -1..1, while crop x 0.5..1 gives 0..1, so a partial
		// crop keeps its place within the full sprite.
		float left = (c.xMin - 0.5f) * config.scaleX, right = (c.xMax - 0.5f) * config.scaleX;
		float bottom = (c.yMin - 0.5f) * config.scaleY, top = (c.yMax - 0.5f) * config.scaleY;
		mesh.vertices = new Vector3[] { new Vector3(left, bottom, 0), new Vector3(right, bottom, 0), new Vector3(right, top, 0), new Vector3(left, top, 0) };
		mesh.uv = new Vector2[] { new Vector2(c.xMin, c.yMin), new Vector2(c.xMax, c.yMin), new Vector2(c.xMax, c.yMax), new Vector2(c.xMin, c.yMax) };
		mesh.triangles = new int[] { 0, 2, 1, 0, 3, 2 };
		UpdateColors();
	}

	public void UpdateColors() {
		var colors = new Color[4];
		for (int i = 0; i < 4; i++) {
			// Corners past the end of colors, or all four corners when colors is null, get the
			// plain tint.
			colors[i] = config.colors != null && i < config.colors.Length ? config.color * config.colors[i] : config.color;
		}
		mesh.colors = colors;
	}
}
