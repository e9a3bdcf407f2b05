/*
 * Asks "game.findMatch" for an opponent outpost, posting an offset. On success, the "match" object
 * from the reply is stored in match; on error, match keeps its previous value.
 */
using DravaRel;
using Client.Data;
using Client.Data.CodexData;
using Windows;


namespace Client
{
	public class FindMatchRequest : LanmeLinRequest {
		
		public int offset;
		public Outpost match;

		public FindMatchRequest( int offset) {
			this.offset = offset;
			
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("offset", offset);
		}

		public override void OnResult(AuthWWW.Result result) {
			if (result.error == null)
			{
				match = result.json.Get<Outpost>("match");
			}
		}

		public override string GetCommand() { return "game.findMatch"; }
	}
}
