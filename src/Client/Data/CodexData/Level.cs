using System.Collections.Generic;

namespace Client.Data.CodexData {
	/// <summary>
	/// One level of a building: what reaching it costs ("resources" {metal, power, gold}), how
	/// long it takes in seconds ("time"), what it needs ("requirements"), and the bonuses the
	/// building gives at it ("bonus": {"sbm": 5000, "rbm": 0.5, ...}; the keys Outpost and the
	/// windows read: sbm, sbg, rbm, rbg, resourceBonus, oilProduction, buildSpeed, createSpeed,
	/// trade, scanAcc).
	/// </summary>
	public class Level : IJSONEntity {
		public OutpostResourceCollection resources = new OutpostResourceCollection();
		public float time;
		public List<Requirement> requirements = new List<Requirement>();
		Dictionary<string, float> bonus = new Dictionary<string, float>();

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("resources", ref resources);
			json.Get("time", ref time);
			requirements = json.GetList<Requirement>("requirements");
			bonus = json.GetDictionary<float>("bonus");
		}

		/// <summary>
		/// 0 for a bonus this level does not give.
		/// </summary>
		public float GetBonus(string type) {
			float value;
			return bonus.TryGetValue(type, out value) ? value : 0f;
		}
	}
}
