namespace DravaRel {
	/// <summary>
	/// The logged-in player, read from the "user" object of a reply. "key" is the auth key that
	/// every later request carries; a reply without it keeps the one already held.
	/// </summary>
	public class GameClientUser : IJSONEntity, IJSONEncodable {
		public string username;
		public string email;
		public int consecutiveDays;
		public bool dailyReward;
		public string key;

		public virtual void PopulateFromJSON(JSONWrapper json) {
			json.Get("username", ref username);
			json.Get("email", ref email);
			json.Get("consecutiveDays", ref consecutiveDays);
			json.Get("dailyReward", ref dailyReward);
			json.Get("key", ref key);
		}

		public string ConvertToJSON() {
			var json = new JSONWrapper();
			json.Put("username", username);
			json.Put("email", email);
			json.Put("consecutiveDays", consecutiveDays);
			json.Put("dailyReward", dailyReward);
			json.Put("key", key);
			return json.ConvertToJSON();
		}
	}
}
