using UnityEngine;

namespace TiledMap {
	/// <summary>
	/// A map cell as an ITileProvider gives it: its path-finding node and its centre in the world.
	/// </summary>
	public class Tile {
		public PathNode node;
		public Vector3 worldCenterPosition;
	}
}
