using System.Collections.Generic;

/// <summary>
/// The sprites of one atlas.
/// </summary>
public class GeekSpriteCollection {
	public List<GeekSpriteReference> sprites = new List<GeekSpriteReference>();
}
