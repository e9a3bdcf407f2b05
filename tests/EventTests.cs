/*
 * These tests drive the events manager and the event windows with replies for the event list and
 * for the current event's details, timed from the server-adjusted clock. The list gives the
 * current event first; the details, which carry the leaderboard entries, come later and fill the
 * leaderboard on its next refresh. EventsManager.events is static, so it is cleared before Init
 * and again at the end of each test.
 */
using System.Linq;
using Client;
using UnityEngine;
using Windows;
using Xunit;

public class EventTests {
	[Fact]
	public void TheCurrentEventCountsDownOverADayAndItsLeaderboardFillsOnceItsDetailsCome() {
		using (var game = new GameFixture()) {
			// The event ends in 26 h 5 min 30 s; five players are on its leaderboard.
			int end = game.client.serverAdjustedUTC.sec + 26 * 3600 + 330;
			// Five entries, P1 to P5, with 9 down to 5 kills.
			string entries = string.Join(",", Enumerable.Range(1, 5).Select(i => "{\"_id\":\"P" + i + "\",\"killed\":" + (10 - i) + "}"));
			// The listed event started 100000 s before its end.
			game.server.SetReply("game.events.list", "{\"events\":[{\"x\":4,\"startDate\":" + (end - 100000) + ",\"endDate\":" + end + "}]}");
			game.server.SetReply("game.events.current", "{\"event\":{\"endDate\":" + end + "},\"entrys\":[" + entries + "]}");
			game.Register();
			EventsManager.events.Clear();
			EventsManager.Init();

			// Shown before the details come, the leaderboard is empty; its next refresh fills it.
			var board = GameFixture.LoadScene<EventLeaderboardView>(view => {
				var row = GameFixture.LoadScene<EventEntryDisplay>();
				row.gameObject.SetActive(false);
				row.transform.parent = view.transform;
				view.item = row.gameObject;
			});
			board.Refresh();
			// The details are not fetched yet, so no rows are built.
			Assert.Empty(board.GetComponentsInChildren<EventEntryDisplay>());
			Assert.True(EngineLoop.RunUntil(() => EventsManager.CurrentEvent() != null && game.Last("game.events.current") != null, 10));
			Assert.True(EngineLoop.RunUntil(() => EventsManager.GetEventDetails() != null, 10));
			board.Refresh();
			// Four rows fill the first page; next shows the fifth row alone on page 2.
			Assert.Equal(4, board.GetComponentsInChildren<EventEntryDisplay>().Length);
			GameFixture.Tap(board.nextButton);
			Assert.Equal(("2/50", 1), (board.pageText.text, board.GetComponentsInChildren<EventEntryDisplay>().Length));

			// The event window counts the whole hours down; the event button, days and hours.
			var window = GameFixture.LoadScene<EventWindow>();
			var button = GameFixture.LoadScene<CurrentEventButton>();
			EngineLoop.RunFrame();
			EngineLoop.RunFrame();
			// With 26 h 5 min 30 s to go, the window shows 26 whole hours and then 05 minutes,
			// while the button splits 26 h into 01 day and 02 hours.
			Assert.StartsWith("26h", window.timeLeft.text);
			Assert.Contains("05m", window.timeLeft.text);
			Assert.Equal("01 days 02 hours 05 min remaining.", button.countDown.textMesh.text);
			// Closing and clearing here keeps this event and its objects out of later tests.
			window.Close();
			EventsManager.events.Clear();
			Object.Destroy(board.gameObject);
			Object.Destroy(button.gameObject);
		}
	}

	[Fact]
	public void AfterTheEventsEndTheWindowCountsZero() {
		using (var game = new GameFixture()) {
			// The details' event ended 90 s ago, while the listed one runs on.
			int now = game.client.serverAdjustedUTC.sec;
			game.server.SetReply("game.events.list", "{\"events\":[{\"startDate\":" + (now - 1000) + ",\"endDate\":" + (now + 3600) + "}]}");
			game.server.SetReply("game.events.current", "{\"event\":{\"endDate\":" + (now - 90) + "},\"entrys\":[]}");
			game.Register();
			EventsManager.events.Clear();
			EventsManager.Init();
			Assert.True(EngineLoop.RunUntil(() => EventsManager.CurrentEvent() != null, 10));

			var window = GameFixture.LoadScene<EventWindow>();
			// Waits until the details with the ended event have arrived.
			Assert.True(EngineLoop.RunUntil(() => EventsManager.GetEventDetails()?.currentEvent?.endDate.sec == now - 90, 10));
			EngineLoop.RunFrame();
			// The separators are colons passed through SetBlack, as the window writes them.
			string colon = SpaceStringExtensions.SetBlack(":");
			// With the end 90 s past, each field reads 00 rather than a negative count.
			Assert.Equal("00h" + colon + "00m" + colon + "00s", window.timeLeft.text);
			window.Close();
			EventsManager.events.Clear();
		}
	}
}
