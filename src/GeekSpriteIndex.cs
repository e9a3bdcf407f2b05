using System.Collections.Generic;

/// <summary>
/// The sprite collections by name. This machine has none of the game's atlases, so a collection
/// starts empty the first time it is asked for.
/// </summary>
public static class GeekSpriteIndex {
	static readonly Dictionary<string, GeekSpriteCollection> collections = new Dictionary<string, GeekSpriteCollection>();

	public static GeekSpriteCollection GetCollection(string name) {
		GeekSpriteCollection collection;
		if (!collections.TryGetValue(name, out collection)) {
			collection = new GeekSpriteCollection();
			collections[name] = collection;
		}
		return collection;
	}
}
