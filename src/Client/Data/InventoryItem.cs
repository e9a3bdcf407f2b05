namespace Client.Data {
	/// <summary>
	/// A commander item held or equipped: {"id": "3", "level": 2}. id names the codex's ItemInfo
	/// and the item's sprite.
	/// </summary>
	public class InventoryItem : IJSONEntity {
		public string id;
		public int level;

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("id", ref id);
			json.Get("level", ref level);
		}

		public override string ToString() {
			return string.Format("[InventoryItem {0} level:{1}]", id, level);
		}
	}
}
