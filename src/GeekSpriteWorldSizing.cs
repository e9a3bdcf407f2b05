using UnityEngine;

/// <summary>
/// Sizes the GeekSprite on its object to a height in world units.
/// </summary>
[RequireComponent(typeof(GeekSprite))]
public class GeekSpriteWorldSizing : MonoBehaviour {
	public float worldSizeY = 1f;

	public void Rescale() {
		var sprite = GetComponent<GeekSprite>();
		sprite.config.scaleY = worldSizeY;
		sprite.RegenerateMesh();
	}
}
