/*
 * These tests check the cache manager's caches: the key each kind is stored under, its time to
 * live, which caches ClearUserCaches empties, and that an alliance lookup asks the server only on
 * a miss. Entries persist in a FileKeyStore backed by PlayerPrefs, and the stored JSON holds an
 * expires time in seconds.
 */
using System.Collections.Generic;
using System.Linq;
using Client;
using Client.Data;
using UnityEngine;
using Xunit;

public class CacheManagerTests {
	static T Read<T>(string json) where T : IJSONEntity, new() {
		var value = new T();
		value.PopulateFromJSON(new JSONWrapper(json));
		return value;
	}

	/// <summary>
	/// The entry is stored under key in the named cache, to expire ttl seconds from now.
	/// </summary>
	static void AssertTTL(string cache, string key, int ttl) {
		string stored = FileKeyStore.Get(cache, FileKeyStore.StorageType.PlayerPrefs).GetValue(key);
		// expires minus now must be ttl or ttl - 1, allowing for a second boundary between the
		// save and this check; for example, 7 days is 604800 s.
		Assert.InRange(new JSONWrapper(stored).GetInt("expires", 0) - MongoDate.NowUTC.sec, ttl - 1, ttl);
	}

	[Fact]
	public void EntriesAreKeptUnderTheirKeysForTheirTTLs() {
		// World areas are keyed "x_y", so (3,-2) is found and the swapped (-2,3) is not.
		CacheManager.Save(Read<WorldArea>("{\"_id\":\"3_-2\",\"3_-2\":\"Dune\"}"));
		Assert.Equal("Dune", CacheManager.GetWorldArea(3, -2).Get(3, -2));
		Assert.Null(CacheManager.GetWorldArea(-2, 3));
		AssertTTL("WorldAreas", "3_-2", 7 * 24 * 3600);

		CacheManager.SaveMail(Read<Mail>("{\"sequence\":7,\"subject\":\"Raid\"}"));
		Assert.Equal("Raid", CacheManager.GetMail(7).subject);
		AssertTTL("Mail", "7", 7 * 24 * 3600);

		// Alliances are keyed by name, not by _id; the nameless n1 is not found under an empty
		// name.
		CacheManager.SaveAlliance(Read<Alliance>("{\"_id\":\"w1\",\"name\":\"CachedWolves\"}"));
		CacheManager.SaveAlliance(Read<Alliance>("{\"_id\":\"n1\"}"));
		Assert.Equal("w1", CacheManager.GetAlliance("CachedWolves")._id);
		Assert.Null(CacheManager.GetAlliance("w1"));
		Assert.Null(CacheManager.GetAlliance(""));
		AssertTTL("Alliance", "CachedWolves", 60);

		CacheManager.SaveOutpost(Read<Outpost>("{\"_id\":\"Rival\",\"syncId\":4}"));
		Assert.Equal(4, CacheManager.GetOutpost("Rival").syncId);
		AssertTTL("Outpost", "Rival", 60);

		// Leaderboard pages are keyed by page number; user pages last 600 s and alliance pages 300
		// s.
		CacheManager.SaveUserLeaderboardPage(new List<Outpost> { Read<Outpost>("{\"_id\":\"Top\"}") }, 2);
		Assert.Equal("Top", CacheManager.GetUserLeaderboardPage(2).Single()._id);
		Assert.Null(CacheManager.GetUserLeaderboardPage(3));
		AssertTTL("UserLeaderboard", "2", 600);
		CacheManager.SaveAllianceLeaderboardPage(new List<Alliance> { Read<Alliance>("{\"name\":\"Top\"}") }, 2);
		AssertTTL("allianceLeaderboard", "2", 300);

		// Of these caches only mail is cleared: world areas, alliances, outposts and leaderboard
		// pages survive.
		CacheManager.ClearUserCaches();
		Assert.Null(CacheManager.GetMail(7));
		Assert.NotNull(CacheManager.GetWorldArea(3, -2));
		Assert.NotNull(CacheManager.GetAlliance("CachedWolves"));
		Assert.NotNull(CacheManager.GetOutpost("Rival"));
		Assert.NotNull(CacheManager.GetUserLeaderboardPage(2));
	}

	[Fact]
	public void GetAllianceAsksTheServerOnlyWhenNotCached() {
		using (var game = new GameFixture()) {
			// Removes any entry an earlier test left, as the cache persists outside the fixture.
			CacheManager.RemoveAlliance("FetchedBears");
			game.server.SetReply("game.alliance.get", "{\"target\":{\"_id\":\"b1\",\"name\":\"FetchedBears\"}}");
			Alliance fetched = null, cached = null;

			CacheManager.GetAlliance("FetchedBears", a => fetched = a);
			Assert.True(EngineLoop.RunUntil(() => fetched != null, 10));
			Assert.Equal("b1", fetched._id);
			Assert.Equal("FetchedBears", game.Last("game.alliance.get").fields["target"]);

			// A hit calls back at once, before any engine frame runs, and sends no second request.
			CacheManager.GetAlliance("FetchedBears", a => cached = a);
			Assert.Equal("b1", cached._id);
			Assert.Single(game.server.requests, r => r.command == "game.alliance.get");
		}
	}
}
