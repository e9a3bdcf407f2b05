using PathFinding;

namespace TiledMap {
	/// <summary>
	/// A tile's path-finding values; the priority orders it in a PriorityQueue.
	/// </summary>
	public class PathNode : IPriorityItem {
		public float weight = 1;
		public float cost;
		public float totalCost;
		public float distance;
		public int state;
		public double priority { get; set; }
	}
}
