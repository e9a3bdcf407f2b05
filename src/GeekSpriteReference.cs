/// <summary>
/// Names a sprite: the collection it is in and its texture there.
/// </summary>
public class GeekSpriteReference {
	public string collectionGUID;
	public string textureGUID;

	public GeekSpriteReference(string collection, string texture) {
		collectionGUID = collection;
		textureGUID = texture;
	}
}
