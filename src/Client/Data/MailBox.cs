namespace Client.Data {
	/// <summary>
	/// The user's mailbox summary: {"sequence": 12, "totalMail": 10}; sequence is the number of the
	/// newest mail.
	/// </summary>
	public class MailBox : IJSONEntity {
		public int sequence;
		public int totalMail;

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("sequence", ref sequence);
			json.Get("totalMail", ref totalMail);
		}
	}
}
