/*
 * Holds a player's rating and leaderboard positions and maps the held position to a league page,
 * but only while that position is less than a day old.
 */
using Client;
using Client.Data.CodexData;

namespace Client.Data
{
	public class Ranking : IJSONEntity
	{
		[JSONAttribute]
		public int currentRating;
		[JSONAttribute]
		private int lastPosition;
		[JSONAttribute]
		private int heldPosition;
		[JSONAttribute]
		private MongoDate lastPositionUpdate = new MongoDate();
		public Ranking()
		{
		}
		public void PopulateFromJSON(JSONWrapper json)
		{
			// Reset to date 0 before reading, so a reply without lastPositionUpdate makes the
			// position count as stale.
			this.lastPositionUpdate = new MongoDate(0);

            json.Get("currentRating", ref this.currentRating);
			json.Get("lastPosition", ref this.lastPosition);
			json.Get("heldPosition", ref this.heldPosition);
            json.Get<MongoDate>("lastPositionUpdate", ref this.lastPositionUpdate);
		}
		public int GetLeaguePage()
		{
			if (!this.IsPositionValid())
			{
				return -1;
			}
			return Leagues.RankToLeaguePage(this.heldPosition);
		}
		private bool IsPositionValid()
		{
		    // Valid when the last update lies less than 86400 seconds (one day) in the past and
		    // heldPosition is not -1.
		    return -ClientManager.client.SecondsUntil(this.lastPositionUpdate) < 86400f && this.heldPosition != -1;
		}
		/// <summary>
		/// Positive means the player moved up: lastPosition 10 and rank 7 give 3. A lastPosition of
		/// -1 sets isNew, and the returned difference is then meaningless.
		/// </summary>
		public int GetMovementFrom(int rank, out bool isNew)
		{
			isNew = (this.lastPosition == -1);
			return this.lastPosition - rank;
		}
		public override string ToString()
		{
			return string.Format("[Ranking currentRating:{0}]", this.currentRating);
		}
	}
}
