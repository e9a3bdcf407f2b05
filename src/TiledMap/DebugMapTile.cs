/*
 * Each frame it copies a tile's node values into inspector-visible fields, casting each to an
 * integer, moves itself to the tile's world centre, and draws a flat blue marker cube in the Scene
 * view.
 */
using UnityEngine;
namespace TiledMap {
	public class DebugMapTile : MonoBehaviour {
		public Tile tile;
		public int cost;
		public int totalCost;
		public int distance;
		public int state;
		public long priority;
		
		public int weight = 1;
		
		void Update() {
			this.weight = (int)this.tile.node.weight;
			this.cost = (int)this.tile.node.cost;
			this.totalCost = (int)this.tile.node.totalCost;
			this.distance = (int)this.tile.node.distance;
			this.state = this.tile.node.state;
			this.priority = (int)this.tile.node.priority;
			
			this.transform.localPosition = this.tile.worldCenterPosition;
		}
		void OnDrawGizmos() {
			Gizmos.color = Color.blue;
			Gizmos.DrawCube(transform.position, new Vector3(0.8f, 0.2f, 0.8f));
		}
	}
}
