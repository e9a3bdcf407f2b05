/*
 * Adds two text labels, a name and a position, to a world building.
 */
using UnityEngine;

namespace World{
	public class WorldAreaBuilding : WorldBuilding {
		public TextMesh nameText;
		public TextMesh positionText;
	}
}
