namespace Client.Data {
	/// <summary>
	/// An attack on its way to the outpost: {"start": date, "end": date, "from": "attacker"}, end
	/// being its arrival.
	/// </summary>
	public class InboundFleet : TimedStatus, IJSONEntity {
		public string from = string.Empty;

		public new void PopulateFromJSON(JSONWrapper json) {
			base.PopulateFromJSON(json);
			json.Get("from", ref from);
		}
	}
}
