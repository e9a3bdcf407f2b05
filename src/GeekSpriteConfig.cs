using UnityEngine;

/// <summary>
/// How a GeekSprite draws its sprite: the tint, one colour per corner (bottom left, bottom right,
/// top right, top left) over the tint, the part of the sprite shown and its size in world units.
/// </summary>
public class GeekSpriteConfig {
	public Color color = Color.white;
	public Color[] colors;
	public Rect crop = new Rect(0, 0, 1, 1);
	public float scaleX = 1f;
	public float scaleY = 1f;
}
