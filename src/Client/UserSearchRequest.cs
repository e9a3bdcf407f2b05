/*
 * Searches users through "game.user.search". On success, it reads full user objects into users and
 * takes the search text back from the reply.
 */
using DravaRel;
using Client.Data;
using UnityEngine;

namespace Client
{
	public class UserSearchRequest : LanmeLinRequest {
		string _search = string.Empty;

		public UserSearchRequest(string search) {
			_search = search;
		}

		public string search {get { return _search; } }
		public System.Collections.Generic.List<SandLordUser> users = new System.Collections.Generic.List<SandLordUser>();

		public override void OnResult(AuthWWW.Result result) {
			if (result.error == null) {
                result.json.Get<SandLordUser>("users", ref users);
				// The search term is overwritten after a successful reply, so search then shows
				// the value the server returned rather than the one that was sent.
				result.json.Get("search", ref _search);
			}
		}
		
		public override string GetCommand() { return "game.user.search"; }

		public override void Populate(AuthWWWForm form) {
			form.Add("search",	_search);
		}

	}
}
