namespace Client.Data.CodexData {
	/// <summary>
	/// A shield on sale: {"type": "small", "description": "...", "cost": {"gold": 100}}.
	/// </summary>
	public class Shield : IJSONEntity {
		/// <summary>
		/// The name is sent to the server as shieldType (BuyShieldRequest).
		/// </summary>
		public enum Type {
			small,
			medium,
			large
		}

		public Type type;
		public string description = string.Empty;
		public OutpostResourceCollection cost = new OutpostResourceCollection();

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("type", ref type);
			json.Get("description", ref description);
			json.Get("cost", ref cost);
		}
	}
}
