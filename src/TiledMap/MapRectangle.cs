namespace TiledMap {
	/// <summary>
	/// The map area from min up to, but not including, max: a building at a cell covers
	/// (cell, cell + One), so it holds that cell's positions and not its neighbours'.
	/// </summary>
	public class MapRectangle {
		public readonly SubMapPosition min;
		public readonly SubMapPosition max;

		public MapRectangle(SubMapPosition min, SubMapPosition max) {
			this.min = min;
			this.max = max;
		}

		public SubMapPosition bottomLeft { get { return min; } }
		public SubMapPosition bottomRight { get { return new SubMapPosition(max.subX, min.subZ); } }
		public SubMapPosition topLeft { get { return new SubMapPosition(min.subX, max.subZ); } }
		public SubMapPosition topRight { get { return max; } }
		public SubMapPosition center { get { return new SubMapPosition((min.subX + max.subX) / 2, (min.subZ + max.subZ) / 2); } }

		public bool Contains(SubMapPosition p) {
			return p.subX >= min.subX && p.subX < max.subX && p.subZ >= min.subZ && p.subZ < max.subZ;
		}

		public bool Intersects(MapRectangle r) {
			return r.min.subX < max.subX && min.subX < r.max.subX && r.min.subZ < max.subZ && min.subZ < r.max.subZ;
		}
	}
}
