/*
 * Declares a source that returns the tile at a sub-map position.
 */
namespace TiledMap
{
	public interface ITileProvider
	{
		Tile GetTileAt (SubMapPosition position);
	}
}
