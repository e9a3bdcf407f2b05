namespace Client.Data.CodexData {
	/// <summary>
	/// A commander item: {"id": "3", "name": "...", "base": {"attack": 2, ...}, "perLevel":
	/// {"attack": 1, ...}} with the stats attack, defense, speed and luck.
	/// </summary>
	public class ItemInfo : IJSONEntity {
		public string id;
		public string name = string.Empty;
		BattleAttributes baseAttributes = new BattleAttributes();
		BattleAttributes perLevel = new BattleAttributes();

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("id", ref id);
			json.Get("name", ref name);
			json.Get("base", ref baseAttributes);
			json.Get("perLevel", ref perLevel);
		}

		/// <summary>
		/// base + perLevel × (level − 1): base at level 1, e.g. base attack 2, perLevel 1, level 5
		/// gives attack 6. Levels below 1 count as 1.
		/// </summary>
		public BattleAttributes GetAtLevel(int level) {
			int n = level > 1 ? level - 1 : 0;
			return baseAttributes + new BattleAttributes(null, perLevel.attack * n, perLevel.defense * n, perLevel.speed * n, perLevel.luck * n);
		}
	}
}
