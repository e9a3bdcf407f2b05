namespace Client.Data {
	/// <summary>
	/// An unlock condition from the codex: {"type": "b", "building": "Headquarters", "level": 3}
	/// needs that building at that level or above; {"type": "e"} needs premium (Elite). See
	/// Outpost.HasRequirements.
	/// </summary>
	public class Requirement : IJSONEntity {
		public string type;
		public Building.Type building = Building.Type.None;
		public int level;

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("type", ref type);
			json.Get("building", ref building);
			json.Get("level", ref level);
		}
	}
}
