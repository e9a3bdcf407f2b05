/*
 * Result of scanning a target: the accuracy, the ship counts read per unit type and the target's
 * id, with an empty string when the id is absent.
 */
using System.Collections.Generic;

namespace Client.Data
{
	public class ScanResult : IJSONEntity
	{
		public float accuracy;
		public List<Unit> ships = new List<Unit>();
		public string targetId;
		public ScanResult()
		{
		}
		public void PopulateFromJSON(JSONWrapper json)
		{
			json.Get("accuracy", ref this.accuracy);
			this.ships = Unit.ParseListFromJSON("ships", json);
			this.targetId = json.GetString("targetId", string.Empty);
		}
	}
}
