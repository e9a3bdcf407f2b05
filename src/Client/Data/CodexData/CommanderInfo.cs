namespace Client.Data.CodexData {
	/// <summary>
	/// A commander: {"_id": "0", "name": "...", "description": "...", "base": {"attack": 5, ...},
	/// "perLevel": {"attack": 1, ...}} with the stats attack, defense, speed and luck.
	/// </summary>
	public class CommanderInfo : IJSONEntity {
		public string _id;
		public string name = string.Empty;
		public string description = string.Empty;
		BattleAttributes baseAttributes = new BattleAttributes();
		BattleAttributes perLevel = new BattleAttributes();

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("_id", ref _id);
			json.Get("name", ref name);
			json.Get("description", ref description);
			json.Get("base", ref baseAttributes);
			json.Get("perLevel", ref perLevel);
		}

		/// <summary>
		/// base + perLevel × (level − 1), levels below 1 counting as 1; the result's commander is
		/// this _id (OutboundView looks the commander up by it).
		/// </summary>
		public BattleAttributes GetAtLevel(int level) {
			int n = level > 1 ? level - 1 : 0;
			return new BattleAttributes(_id, baseAttributes.attack + perLevel.attack * n, baseAttributes.defense + perLevel.defense * n,
				baseAttributes.speed + perLevel.speed * n, baseAttributes.luck + perLevel.luck * n);
		}
	}
}
