/*
 * Searches users by text through "game.search.user", posting the search string as given. On
 * success, the "users" array of names fills the list, which starts empty.
 */
using DravaRel;
using UnityEngine;
using System.Collections.Generic;
using Windows;

namespace Client
{
	public class SearchUserRequest : LanmeLinRequest {

		public SearchUserRequest(string search) {
			this.search = search;
		}

		public string search {get; private set; }
		public List<string> users = new List<string>();

		public override void OnResult(AuthWWW.Result result) {
			if (result.error == null) {
				result.json.Get("users", ref users);
			}
		}
		
		public override string GetCommand() { return "game.search.user"; }

		public override void Populate(AuthWWWForm form) {
			form.Add("search",	search);
		}
	}
}
