/*
 * Exercises ClientManager's ping schedule and outpost sync against a GameFixture's reply server:
 * the start-up ping, merging of scheduled dates, pings at fleet arrivals, the out-of-date error
 * and the offline waiting window. The pings list is static, so it outlives each test and tests
 * clear it before and after use.
 */
using System.Collections.Generic;
using System.Reflection;
using Client;
using UnityEngine;
using Windows;
using Xunit;

public class SyncTests {
	/// <summary>
	/// Reads the private static field by name, so renaming it in ClientManager breaks these tests
	/// only at run time.
	/// </summary>
	static List<MongoDate> Pings() {
		return (List<MongoDate>)typeof(ClientManager).GetField("pings", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	static int Count(GameFixture game, string command) {
		int n = 0;
		// Counts every recorded request with that command since the fixture started, not just the
		// latest ones.
		foreach (var r in game.server.requests) if (r.command == command) n++;
		return n;
	}

	[Fact]
	public void PingsOnStartAndWhenAScheduledPingComesDue() {
		using (var game = new GameFixture()) {
			game.Register();
			// Removing the existing ClientManager object before Init lets a fresh one start, and
			// its start-up outpost request is the one the next assert waits for.
			Object.Destroy(GameObject.Find("ClientManager"));
			ClientManager.Init(game.NewClient());
			EngineLoop.RunFrame();
			Assert.True(EngineLoop.RunUntil(() => Count(game, "game.outpost") == 1, 5));

			ClientManager.SchedulePing(MongoDate.NowUTC.AddSeconds(1));
			Assert.True(EngineLoop.RunUntil(() => Count(game, "game.outpost") == 2, 5));
		}
	}

	[Fact]
	public void SchedulePingMergesCloseDatesAndIgnoresPastOnes() {
		using (var game = new GameFixture()) {
			Pings().Clear();
			var now = MongoDate.NowUTC;
			ClientManager.SchedulePing(now.AddSeconds(100));
			ClientManager.SchedulePing(now.AddSeconds(101));
			ClientManager.SchedulePing(now.AddSeconds(-5));
			// 100 and 101 seconds ahead merge into the later date, 101, and the date 5 seconds in
			// the past is dropped.
			Assert.Equal(new[] { now.sec + 101 }, Pings().ConvertAll(p => p.sec));

			// 103 stays a separate entry, two seconds after the merged 101.
			ClientManager.SchedulePing(now.AddSeconds(103));
			Assert.Equal(2, Pings().Count);
			Pings().Clear();
		}
	}

	[Fact]
	public void FleetsAndOutOfDateReplies() {
		using (var game = new GameFixture()) {
			game.Register();
			Pings().Clear();
			int end = MongoDate.NowUTC.sec + 300;
			game.server.SetReply("game.outpost", "{\"outpost\":{\"inbound\":{\"a\":{\"end\":{\"sec\":" + end + ",\"usec\":0}}},"
				+ "\"outbound\":{\"end\":{\"sec\":" + (end + 100) + ",\"usec\":0},\"to\":\"b\"}}}");
			game.Send(new OutpostRequest());
			// Each fleet end gets a ping two seconds later: end + 2 for inbound fleet a and end +
			// 102 for the outbound fleet, which ends 100 seconds after it.
			Assert.Contains(end + 2, Pings().ConvertAll(p => p.sec));
			Assert.Contains(end + 102, Pings().ConvertAll(p => p.sec));

			Pings().Clear();

			// A client of its own, since ClientManager leaves the scene when told it is out of date.
			var other = game.NewClient();
			string outOfDate = null;
			other.OnClientOutOfDate += message => outOfDate = message;
			game.server.SetReply("game.outpost", "{\"error\":{\"code\":426,\"desc\":\"Update the game\"}}");
			other.Send(new OutpostRequest());
			Assert.True(EngineLoop.RunUntil(() => outOfDate != null, 10));
			Assert.Equal("Update the game", outOfDate);
		}
	}

	[Fact]
	public void OfflineShowsTheWaitingWindowUntilTheOutpostComesBack() {
		using (var game = new GameFixture()) {
			game.Register();
			Pings().Clear();
			int now = MongoDate.NowUTC.sec;
			game.server.SetReply("game.outpost", "{\"time\":" + (now + 120) + ",\"error\":{\"code\":503,\"desc\":\"Back soon\"}}");
			game.Send(new OutpostRequest());
			var waiting = GameFixture.LoadScene<WaitingWindow>();
			Assert.True(EngineLoop.RunUntil(() => waiting.messageText.text == "Back soon", 5));
			// The retry 20 s on, by the server's clock.
			Assert.Contains(Pings(), p => System.Math.Abs(p.sec - (now + 140)) <= 1);

			game.server.SetReply("game.outpost", "{\"error\":{\"code\":503,\"desc\":\"Still down\"}}");
			game.Send(new OutpostRequest());
			Assert.Equal("Still down", waiting.messageText.text);

			game.server.SetReply("game.outpost", "{\"time\":" + MongoDate.NowUTC.sec + ",\"outpost\":{\"syncId\":2}}");
			game.Send(new OutpostRequest());
			// A destroyed Unity object compares false, so this checks that the successful outpost
			// reply closed the waiting window.
			Assert.False(waiting);
			Pings().Clear();
		}
	}
}
