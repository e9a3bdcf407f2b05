/*
 * Static front over several string-keyed TTL caches, one per data kind, each with a typed get and
 * save. The second constructor argument sets each lifetime: 60 for alliances and outposts, 604800
 * (7*24*60*60) for mail, announcements and world areas. The callback overloads of GetAlliance and
 * GetOutpost check the cache, fall back to a server request, store a non-null result and always
 * invoke the callback, with null when nothing was found. Lists are wrapped in JSONList so they can
 * be stored as one entry.
 */
using UnityEngine;
using System.Collections.Generic;
using Client;
using Client.Data;

namespace Client 
{
	public class CacheManager
	{
		public delegate void OnAllianceLoaded(Alliance alliance);
		public delegate void OnOutpostLoaded(Outpost outpost);
		
		private static CachedTTLCollection<Alliance> allianceCache = new CachedTTLCollection<Alliance>("Alliance", 60);
		private static CachedTTLCollection<Outpost> outpostCache = new CachedTTLCollection<Outpost>("Outpost", 60);
		private static CachedTTLCollection<Mail> mailCache = new CachedTTLCollection<Mail>("Mail", 7 * 24 * 60 * 60);
		private static CachedTTLCollection<JSONList<Mail>> announcementCache = new CachedTTLCollection<JSONList<Mail>>("Annoucement", 7 * 24 * 60 * 60);
		private static CachedTTLCollection<JSONList<Outpost>> userLeaderboardCache = new CachedTTLCollection<JSONList<Outpost>>("UserLeaderboard", 10 * 60);
		private static CachedTTLCollection<JSONList<Alliance>> allianceLeaderboardCache = new CachedTTLCollection<JSONList<Alliance>>("allianceLeaderboard", 5 * 60);
		private static CachedTTLCollection<WorldArea> worldCache = new CachedTTLCollection<WorldArea>("WorldAreas", 7 * 24 * 60 * 60);
		
		/// <summary>
		/// Only mail is wiped; the other caches survive logout.
		/// </summary>
		public static void ClearUserCaches() {
			mailCache.keyStore.Delete();
			mailCache.keyStore.Clear();
		}
		
		/// <summary>
		/// Key is "x_y", the same format GetWorldArea builds; e.g. (3, -2) gives "3_-2".
		/// </summary>
		public static void Save(WorldArea area) {
			worldCache.Set(area.x + "_" + area.y, area);
		}
		
		public static WorldArea GetWorldArea(int x, int y) {
			return worldCache.Get(x + "_" + y);
		}
		
		public static Alliance GetAlliance(string name) {
			return allianceCache.Get(name);
		}
		
		/// <summary>
		/// On a cache hit onLoaded runs before this returns; otherwise it runs later from the
		/// response handler.
		/// </summary>
		public static void GetAlliance(string name, OnAllianceLoaded onLoaded) {
			var alliance = GetAlliance(name);
			if (alliance == null) {
				ClientManager.client.Send(new AllianceRequest(name), delegate(AllianceRequest request, AuthWWW.Result result) {
					alliance = request.alliance;
					if (alliance != null) {
						// SaveAlliance drops alliances without a name, so those are fetched again
						// next time.
						SaveAlliance(alliance);
					}
					onLoaded(alliance);
				});
			} else {
				onLoaded(alliance);
			}
		}

		public static Outpost GetOutpost(string name) {
			return outpostCache.Get(name);
		}
		
		public static void GetOutpost(string name, OnOutpostLoaded onLoaded) {
			var outpost = GetOutpost(name);
			if (outpost == null) {
				ClientManager.client.Send(new OutpostRequest(name), delegate(OutpostRequest request, AuthWWW.Result result) {
					outpost = request.outpost;
					if (outpost != null){
						SaveOutpost(outpost);
					}
					onLoaded(outpost);
				});
			} else {
				onLoaded(outpost);
			}
		}
		
		/// <summary>
		/// Keyed by name, matching GetAlliance's lookup.
		/// </summary>
		public static void SaveAlliance(Alliance alliance) {
			if (string.IsNullOrEmpty(alliance.name) == false) {
				allianceCache.Set(alliance.name, alliance);
			}
		}
		
		public static void RemoveAlliance(string _id) {
			allianceCache.Remove(_id);
		}
		
		/// <summary>
		/// Keyed by _id, so GetOutpost finds this entry only when passed the outpost's _id.
		/// </summary>
		public static void SaveOutpost(Outpost outpost) {
			outpostCache.Set(outpost._id, outpost);
		}
		
		/// <summary>
		/// All announcements share the single key "all"; returns null when absent or expired.
		/// </summary>
		public static List<Mail> GetAnnoucements() {
			var list = announcementCache.Get("all");
			return list != null ? list.data : null;
		}
		
		public static void SaveAnnoucements(List<Mail> all) {
			announcementCache.Set("all", new JSONList<Mail> {data = all});
		}
		
		/// <summary>
		/// Mail is keyed by its sequence number as a decimal string.
		/// </summary>
		public static Mail GetMail(int sequence) {
			return mailCache.Get(sequence.ToString());
		}
		
		public static void SaveMail(Mail item) {
			mailCache.Set(item.sequence.ToString(), item);
		}
		
		/// <summary>
		/// Each page number is its own key, so pages expire independently.
		/// </summary>
		public static List<Outpost> GetUserLeaderboardPage(int page) {
			var list = userLeaderboardCache.Get(page.ToString());
			return list != null ? list.data : null;
		}
		
		public static void SaveUserLeaderboardPage(List<Outpost> result, int page) {
			userLeaderboardCache.Set(page.ToString(), new JSONList<Outpost> {data = result});
		}
		
		public static List<Alliance> GetAllianceLeaderboardPage(int page) {
			var list = allianceLeaderboardCache.Get(page.ToString());
			return list != null ? list.data : null;
		}
		
		public static void SaveAllianceLeaderboardPage(List<Alliance> result, int page) {
			allianceLeaderboardCache.Set(page.ToString(), new JSONList<Alliance> {data = result});
		}
	}
}
