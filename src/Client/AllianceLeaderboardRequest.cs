/*
 * Describes one page of the alliance leaderboard, fetched with game.leaderboard.alliance and read
 * back from the result's JSON.
 */
using Client.Data;
using System.Collections.Generic;
using UnityEngine;

namespace Client
{
	public class AllianceLeaderboardRequest : LanmeLinRequest
	{
		/// <summary>
		/// Left empty and max left at 0 if the reply carries an error, because OnResult only reads
		/// the JSON on success.
		/// </summary>
		public List<Alliance> leaderboard = new List<Alliance>();

		public int max;
		public int page;
		public int pageSize;

		public AllianceLeaderboardRequest(int page, int pageSize)
		{
			this.page = page;
			this.pageSize = pageSize;
		}
        
		public override void OnResult(AuthWWW.Result result)
		{
			if (result.error == null)
			{
				result.json.Get<Alliance>("leaderboard", ref this.leaderboard);
				result.json.Get("leaderboardMax", ref this.max);
			}
		}
		public override string GetCommand()
		{
			return "game.leaderboard.alliance";
		}
		/// <summary>
		/// The page size goes out under the key "count", not "pageSize".
		/// </summary>
		public override void Populate(AuthWWWForm form)
		{
			form.Add("count", this.pageSize.ToString());
			form.Add("page", this.page.ToString());
		}
	}
}
