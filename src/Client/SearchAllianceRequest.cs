/*
 * Searches alliances by text through "game.search.alliance", posting the search string as given.
 * On success, the "alliances" array of names fills the list, which starts empty.
 */
using DravaRel;
using UnityEngine;
using System.Collections.Generic;
using Windows;

namespace Client
{
	public class SearchAllianceRequest : LanmeLinRequest {

		public SearchAllianceRequest(string search) {
			this.search = search;
		}

		public string search {get; private set; }
		public List<string> alliances = new List<string>();

		public override void OnResult(AuthWWW.Result result) {
			if (result.error == null) {
				result.json.Get ("alliances", ref alliances);
			}
		}

		public override string GetCommand() { return "game.search.alliance"; }

		public override void Populate(AuthWWWForm form) {
			form.Add("search",	search);
		}
	}
}
