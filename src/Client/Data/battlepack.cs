/*
 * Holds a battle pack's level and, once opened, its reward with open date, item and resources.
 * Opened state is derived from whether reward is set, and both types return their last raw JSON
 * unchanged.
 */
using UnityEngine;
using Client;

namespace Client.Data
{
	public class BattlePack : IJSONEncodable, IJSONEntity
	{
		public int level { get; private set; }
		public bool hasOpened { get { return reward != null; } }
		/// <summary>
		/// The public setter lets callers mark a pack opened locally; ConvertToJSON does not
		/// reflect it.
		/// </summary>
		public BattlePackReward reward { get; set; }

		private string originalJson = "{}";

		public void PopulateFromJSON(JSONWrapper json)
		{
			originalJson = json.ConvertToJSON();
			// A missing level keeps the current value.
			level = json.GetInt("level", level);
			reward = json.Get<BattlePackReward>("reward");
		}
		
		public string ConvertToJSON()
		{
			return originalJson;
		}
	}
	
	public class BattlePackReward : IJSONEncodable, IJSONEntity
	{
		public MongoDate dateOpened { get; private set; }
		public InventoryItem item { get; private set; }
		public OutpostResourceCollection resources { get; private set; }

		private string originalJson = "{}";

		public void PopulateFromJSON(JSONWrapper json)
		{
			originalJson = json.ConvertToJSON();
			dateOpened = json.Get<MongoDate>("dateOpened");
			item = json.Get<InventoryItem>("item");
			resources = json.Get<OutpostResourceCollection>("resources");
		}
		
		public string ConvertToJSON()
		{
			return originalJson;
		}
	}
}
