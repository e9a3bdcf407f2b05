/*
 * Holds one alliance as read from server JSON and derives member counts, victory totals and a
 * rating sum from it. PopulateFromJSON fills the fields, pads the victory list to 30 slots and
 * recomputes rank.currentRating from non-pending members. Update and SecondsUntilVictoryLost both
 * measure time from lastUpdated against the server-adjusted clock in periods of the codex
 * allianceVictoryTime. ConvertToJSON returns the text last read, so later local changes such as
 * Update's point removal are not in it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Client;
using Client.Data;

namespace Client.Data
{
	public class Alliance : IJSONEncodable, IJSONEntity
	{
		public int x { get; private set; }
		public int y { get; private set; }
		public int syncId { get; private set; }

		public string _id;
		public string owner;
		public string name;
		public int seed;
		public MongoDate dateAdded;
		public MongoDate lastUpdated;
		public Dictionary<string, AllianceMember> members = new Dictionary<string, AllianceMember>();
		private string originalJson;

		/// <summary>
		/// Counts only members whose status exactly equals StatusPending.
		/// </summary>
		public int pendingMembers {
			get {
				int count = 0;
				foreach (var item in members) {
					if (item.Value.status == AllianceMember.StatusPending) {
						++count;
					}
				}
				return count;
			}
		}

		public List<int> victory = new List<int>();
		public int victoryPoints {
			get {
				int total = 0;
				victory.ForEach(c => total += c);
				return total;
			}
		}

		public Ranking rank = new Ranking();

		public List<string> news = new List<string>();

		public bool IsEphemeral()
		{
			// True when _id is null or empty, as for an instance never filled from JSON or filled
			// from JSON without an _id.
			return string.IsNullOrEmpty(	_id );
		}

		public void PopulateFromJSON(JSONWrapper json)
		{
			// Kept as-is so ConvertToJSON can return it.
			originalJson = json.ToString ();
			_id = json.GetString ("_id", string.Empty);
			owner = json.GetString ("owner", string.Empty);
			name = json.GetString ("name", string.Empty);
			seed = json.GetInt ("seed", 0);
			x = json.GetInt ("x", 0);
			y = json.GetInt ("y", 0);
			syncId = json.GetInt ("syncId", -1);
			
			// A missing dictionary becomes an empty one, so Count and the loops below never meet
			// null.
			members = json.GetDictionary<AllianceMember> ("members") ?? new Dictionary<string, AllianceMember> ();

			victory.Clear();

			// Each entry goes through ToString and int.Parse, so a non-integer value such as 1.5
			// throws a FormatException.
			if (json.data != null && json.data.Contains("victory")) {
					var victoryArray = (System.Collections.ArrayList)json.data["victory"];
					foreach(var entry in victoryArray) {
						victory.Add(int.Parse(entry.ToString()));
					}
			}
			
			// Pads to at least 30 slots but never trims a longer list; Domination's divisor
			// therefore is at least 300.
			while (victory.Count < 30) {
				victory.Add(0);
			}
			
			// A missing rank keeps the previous Ranking object.
			rank = json.Get<Ranking>("rank") ?? rank;
			// The server's currentRating is replaced only when members exist; e.g. admin 100,
			// member 50 and pending 70 give 150.
			if (members.Count > 0)
			{
				rank.currentRating = 0;
				foreach (var member in members)
				{
					if (member.Value.status == AllianceMember.StatusPending) {
						continue;
					}

					rank.currentRating += member.Value.rating;
				}
			}


			// Missing dates default to now, so Update then sees no elapsed period.
			dateAdded = json.Get<MongoDate>("dateAdded") ?? MongoDate.NowUTC;
			lastUpdated = json.Get<MongoDate>("lastUpdated") ?? MongoDate.NowUTC;

			news.Clear ();
			json.Get ("news", ref news);

		}
		
		/// <summary>
		/// Counts whole periods since lastUpdated and removes one point per period, from the last
		/// slot backwards. E.g. with a period of 3600 and 7300 seconds elapsed, multiplier is 2;
		/// slots ending [3, 1] become [2, 0]. Returns false when under one period has passed.
		/// </summary>
		public bool Update()
		{
			int secs = ClientManager.client.serverAdjustedUTC.sec - lastUpdated.sec;
			int multiplier = Mathf.FloorToInt((float)secs/CodexData.Codex.instance.allianceVictoryTime);
			int cut = multiplier;
			if (multiplier == 0)
			{
				return false;
			}

			// If cut exceeds all remaining points the loop ends at index 0 and the excess is
			// dropped.
			for (int i = victory.Count - 1; i >= 0 && cut > 0; --i)
			{
				int cutAmount = (victory[i] < cut ? victory[i] : cut);
				victory[i] -=  cutAmount;
				cut -= cutAmount;
			}
			// Advances by whole periods only, so the leftover 100 seconds in the example count
			// toward the next call.
			lastUpdated = new MongoDate(lastUpdated.sec + multiplier * CodexData.Codex.instance.allianceVictoryTime);

			return true;
		}
		
		
		/// <summary>
		/// Reverse lookup by reference equality; returns the member's key, or null if it is not in
		/// members.
		/// </summary>
		public string Get(AllianceMember member)
		{
			foreach (var pair in members)
			{
				if (pair.Value == member)
				{
					return pair.Key;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Ratio of total points to ten per slot; e.g. 45 points over 30 slots gives 45/300 = 0.15.
		/// A total under 1 returns 0, which also covers an empty list.
		/// </summary>
		public float Domination()
		{
			float value = victoryPoints;
			if (value < 1)
			{
				return 0f;
			}
			return value/(victory.Count * 10);
		}
		
		/// <summary>
		/// Seconds left in the current period before Update next removes points; clamped to 0 once
		/// overdue.
		/// </summary>
		public int SecondsUntilVictoryLost()
		{
			int secondsPassed = Mathf.FloorToInt(ClientManager.client.serverAdjustedUTC.sec - lastUpdated.sec);
			int timeLeft = Mathf.Clamp(CodexData.Codex.instance.allianceVictoryTime - secondsPassed, 0, int.MaxValue);
			return timeLeft;
		}

		public string ConvertToJSON()
		{
			return originalJson;
		}
	}
	
	/// <summary>
	/// A constructed member starts as StatusMember, but PopulateFromJSON sets an empty status when
	/// the key is missing; such a member is not pending and its rating is summed.
	/// </summary>
	public class AllianceMember : IJSONEncodable, IJSONEntity
	{
		public const string StatusAdmin = "admin";
		public const string StatusPending = "pending";
		public const string StatusMember = "member";
		
		public int rating { get; private set; }
		public string status { get; private set; }
		
		public AllianceMember()
		{
			status = AllianceMember.StatusMember;
		}
		
		public void PopulateFromJSON(JSONWrapper json)
		{
			rating = json.GetInt("rating", 0);
			status = json.GetString("status", string.Empty);
		}
		
		/// <summary>
		/// Writes only rating and status.
		/// </summary>
		public string ConvertToJSON() {
			return "{\"rating\":" + rating + 
			",\"status\":\"" + status + "\"}";
		}
	}
}
