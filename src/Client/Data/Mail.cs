using Client.Battle;

namespace Client.Data {
	/// <summary>
	/// A mail: {"_id": {"$id": "..."}, "sequence": 7, "subject": "...", "message": "...", "fromId":
	/// "sender", "dateAdded": date, "report": battle result, "battlePack": 1}. report is left out
	/// of plain mail; battlePack is the level of the pack won with a report, -1 for none.
	/// ConvertToJSON writes the same form, as the mail cache keeps it.
	/// </summary>
	public class Mail : IJSONEntity, IJSONEncodable {
		public MongoID _id;
		public int sequence;
		public string subject = string.Empty;
		public string message = string.Empty;
		public string fromId = string.Empty;
		public MongoDate dateAdded = new MongoDate(0);
		public BattleResult report;
		public int battlePack = -1;

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("_id", ref _id);
			json.Get("sequence", ref sequence);
			json.Get("subject", ref subject);
			json.Get("message", ref message);
			json.Get("fromId", ref fromId);
			json.Get("dateAdded", ref dateAdded);
			report = json.Get<BattleResult>("report");
			json.Get("battlePack", ref battlePack);
		}

		public string ConvertToJSON() {
			JSONWrapper json = new JSONWrapper();
			if (_id != null) {
				JSONWrapper id = new JSONWrapper();
				id.Put("$id", _id._id);
				json.Put("_id", id);
			}
			json.Put("sequence", sequence);
			json.Put("subject", subject);
			json.Put("message", message);
			json.Put("fromId", fromId);
			json.Put("dateAdded", dateAdded);
			if (report != null) json.Put("report", report);
			json.Put("battlePack", battlePack);
			return json.ConvertToJSON();
		}

		public override string ToString() {
			return string.Format("[Mail {0} from:{1} subject:{2}]", sequence, fromId, subject);
		}
	}
}
