using System.Collections.Generic;

namespace Client.Data {
	/// <summary>
	/// The outpost's attack under way: {"start": date, "end": date, "to": "target", "units":
	/// {"LightTier1": 10, ...}}; units holds every type, 0 for those left out.
	/// </summary>
	public class OutboundFleet : TimedStatus, IJSONEntity {
		public string to = string.Empty;
		public List<Unit> units = new List<Unit>();

		public new void PopulateFromJSON(JSONWrapper json) {
			base.PopulateFromJSON(json);
			json.Get("to", ref to);
			units = Unit.ParseListFromJSON("units", json);
		}
	}
}
