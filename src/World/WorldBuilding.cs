/*
 * Gives a world object an id and a map rectangle. In the editor, it outlines that rectangle in red
 * by drawing a line between each pair of adjacent corners.
 */
using UnityEngine;

using TiledMap;

namespace World{
	public class WorldBuilding : MonoBehaviour {
		public string _id;
		public MapRectangle position;
		
		protected virtual void OnDrawGizmos(){
			Debug.DrawLine(position.topLeft.GetVector3(), position.topRight.GetVector3(), Color.red);
			Debug.DrawLine(position.topRight.GetVector3(), position.bottomRight.GetVector3(), Color.red);
			Debug.DrawLine(position.bottomRight.GetVector3(), position.bottomLeft.GetVector3(), Color.red);
			Debug.DrawLine(position.bottomLeft.GetVector3(), position.topLeft.GetVector3(), Color.red);
		}
	}
}
