/*
 * Fetches an outpost through "game.outpost". With the parameterless constructor or an empty name,
 * no "target" field is posted; otherwise the username is sent. The "target" object from a
 * successful reply becomes outpost.
 */
using DravaRel;
using Windows;

namespace Client
{
	public class OutpostRequest : LanmeLinRequest {
        public string target;
        public Client.Data.Outpost outpost;
        public OutpostRequest() { }
		public OutpostRequest(string username) {
            target = username;
        }

		public override void Populate(AuthWWWForm form) {
			if (!string.IsNullOrEmpty (target)) {
				form.Add("target", target);
			}
		}

        public override void OnResult(AuthWWW.Result result)
        {
            if (result.error == null)
            {
                outpost = result.json.Get<Client.Data.Outpost>("target");
            }
        }

		public override string GetCommand() { return "game.outpost"; }
	}
}
