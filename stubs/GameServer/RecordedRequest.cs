// Part of the game server stand-in: one request as the server got it.
using System.Collections.Generic;

namespace GameServer {
	/// <summary>
	/// The command (form field "cmd") and every form field, url-decoded.
	/// </summary>
	public class RecordedRequest {
		public readonly string command;
		public readonly Dictionary<string, string> fields;

		public RecordedRequest(Dictionary<string, string> fields) {
			this.fields = fields;
			fields.TryGetValue("cmd", out command);
		}

		public override string ToString() {
			var pairs = new List<string>();
			foreach (var pair in fields) {
				pairs.Add(pair.Key + "=" + pair.Value);
			}
			return string.Join(" ", pairs);
		}
	}
}
