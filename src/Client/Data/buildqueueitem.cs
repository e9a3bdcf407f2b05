/*
 * One build queue entry: a unit type, an amount and a duration, read from JSON and written back in
 * the same keys.
 */
using UnityEngine;
using Client;
using Client.Data;

namespace Client.Data
{
	public class BuildQueueItem : IJSONEncodable, IJSONEntity
	{
		public Unit.Type type;
		public int amount;
		public float duration;
		
		public void PopulateFromJSON(JSONWrapper json) {
			// A missing or unrecognised type becomes Unit.Type.None.
			type = json.GetEnum<Unit.Type>("type", Unit.Type.None );
			amount = json.GetInt("amount", 0);
			duration = json.GetFloat("duration", 0);
		}

		public string ConvertToJSON()
		{
			JSONWrapper json = new JSONWrapper();
			json.Put("duration", duration);
			// Written as the enum name, the form GetEnum reads back.
			json.Put("type", type.ToString());
			json.Put("amount", amount);
			return json.ConvertToJSON();
		}
	}
}
