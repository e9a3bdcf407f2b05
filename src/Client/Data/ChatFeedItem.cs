namespace Client.Data {
	/// <summary>
	/// A chat line: FeedItem's fields and {"user": "name", "message": "...", "privilege": 0}; the
	/// chat colours privilege 2, 3 and 4 (4 being an admin).
	/// </summary>
	public class ChatFeedItem : FeedItem {
		public string user = string.Empty;
		public string message = string.Empty;
		public int privilege;

		public override void PopulateFromJSON(JSONWrapper json) {
			base.PopulateFromJSON(json);
			json.Get("user", ref user);
			json.Get("message", ref message);
			json.Get("privilege", ref privilege);
		}
	}
}
