/*
 * Drives the league overview and the leaderboards against canned server replies. Each view is
 * built with LoadScene, and the test fills in the parts the automatic fill leaves out, such as
 * button arrays and the row template. The tests check what the views show and count the requests
 * that reach the server, so they also pin down how league stats and leaderboard pages are cached.
 */
using System.Linq;
using Client;
using UnityEngine;
using Windows;
using Windows.Leaderboard.User;
using Xunit;

/// <summary>
/// The league overview and the leaderboards, through their views with the parts their scenes would hold.
/// </summary>
public class LeaderboardTests {
	[Fact]
	public void AHeldPositionShowsItsLeagueForADayAndTheStatsComeOnce() {
		using (var game = new GameFixture()) {
			game.Register();
			int now = MongoDate.NowUTC.sec;
			// A held position last updated two days ago is more than a day old, so the view is
			// expected to show no league.
			game.server.SetReply("game.outpost", "{\"time\":" + now + ",\"outpost\":{\"rank\":{\"heldPosition\":15,\"lastPositionUpdate\":" + (now - 2 * 86400) + "}}}");
			game.Send(new OutpostRequest());
			game.server.SetReply("game.leaderboard.leagueStats", "{\"ranks\":[2000,1500]}");
			// The loader starts hidden, and five items and five league buttons are supplied
			// because Fill leaves arrays empty.
			var view = GameFixture.LoadScene<LeaguesInfoView>(v => {
				v.smallLoader.SetActive(false);
				v.items = Enumerable.Range(0, 5).Select(i => GameFixture.LoadScene<LeagueOverviewItem>()).ToArray();
				v.leagueButtons = Enumerable.Range(0, 5).Select(i => new GameObject("League " + i).AddComponent<InputElement>()).ToArray();
			});
			view.Show();
			Assert.True(EngineLoop.RunUntil(() => !view.smallLoader.activeSelf, 10));
			Assert.True(view.noLeagueContainer.activeSelf);

			game.server.SetReply("game.outpost", "{\"time\":" + now + ",\"outpost\":{\"rank\":{\"heldPosition\":200,\"lastPositionUpdate\":" + (now - 3600) + "}}}");
			game.Send(new OutpostRequest());
			// Rank 200, updated an hour ago, is within the day, so Refresh shows its league.
			view.Refresh();
			Assert.True(view.yourLeagueContainer.activeSelf);
			Assert.Contains("Bronze", view.yourLeagueText.text);
			// A Bronze player may open Bronze and Silver, the league above.
			Assert.Equal(new[] { false, false, false, true, true }, view.leagueButtons.Select(b => b.gameObject.activeSelf));
			// Refresh reused the stats fetched by Show, so only one request was made.
			Assert.Single(game.server.requests, r => r.command == "game.leaderboard.leagueStats");
			Object.Destroy(view.gameObject);
		}
	}

	[Fact]
	public void TheAllianceLeaderboardReachesItsLastPage() {
		using (var game = new GameFixture()) {
			// With seven rows a page, as the request fields below show, a leaderboardMax of 14
			// makes two pages.
			game.server.SetReply("game.leaderboard.alliance", "{\"leaderboard\":[{\"name\":\"Wolves\"}],\"leaderboardMax\":14}");
			var row = GameFixture.LoadScene<UserLeaderboardItem>();
			var view = GameFixture.LoadScene<AllianceLeaderboardView>(v => {
				v.item = row.gameObject;
				row.transform.parent = v.transform;
			});
			view.Show();
			Assert.True(EngineLoop.RunUntil(() => !view.smallLoader.activeSelf, 10));

			// The page label changes at once, while the page itself arrives later and goes into
			// the cache.
			GameFixture.Tap(view.nextButton);
			Assert.Equal("2/2", view.pageText.text);
			Assert.True(EngineLoop.RunUntil(() => CacheManager.GetAllianceLeaderboardPage(1) != null, 10));
			Assert.Equal(new[] { "1", "7" }, new[] { game.Last("game.leaderboard.alliance").fields["page"], game.Last("game.leaderboard.alliance").fields["count"] });
			// The second page starts at rank 8, after the seven rows of page 0.
			Assert.Equal("8", view.GetComponentsInChildren<UserLeaderboardItem>().Last().rankText.text);

			GameFixture.Tap(view.backButton);
			// Going back reads page 0 from the cache, so only two requests were made in all.
			Assert.Equal(2, game.server.requests.Count(r => r.command == "game.leaderboard.alliance"));
			Object.Destroy(view.gameObject);
		}
	}

	[Fact]
	public void ALeagueButtonOpensThatLeaguesFirstPageOnce() {
		using (var game = new GameFixture()) {
			game.Register();
			// Ten rows with ratings from 1929 down to 1920.
			var rows = Enumerable.Range(71, 10).Select(i => "{\"_id\":\"P" + i + "\",\"rank\":{\"currentRating\":" + (2000 - i) + "}}");
			game.server.SetReply("game.leaderboard.league", "{\"leaderboard\":[" + string.Join(",", rows) + "]}");
			var row = GameFixture.LoadScene<UserLeaderboardItem>();
			var window = GameFixture.LoadScene<LeaderboardWindow>(w => {
				w.userView.item = row.gameObject;
				row.transform.parent = w.userView.transform;
				row.gameObject.SetActive(false);
				w.infoView.smallLoader.SetActive(false);
				w.infoView.leagueButtons = Enumerable.Range(0, 4).Select(i => new GameObject("League " + i).AddComponent<InputElement>()).ToArray();
				new SubWindow[] { w.userView, w.allianceView, w.infoView }.ToList().ForEach(v => v.gameObject.SetActive(false));
			});
			EngineLoop.RunFrame();
			// Button 3 of the four asks for page 7, and with ten rows a page its rows are ranked
			// 71 to 80.
			GameFixture.Tap(window.infoView.leagueButtons[3]);
			Assert.True(EngineLoop.RunUntil(() => !window.userView.loader.activeSelf, 10));
			Assert.Equal("7", Assert.Single(game.server.requests, r => r.command == "game.leaderboard.league").fields["page"]);
			Assert.Equal("Silver Division 1 1,920+", window.userView.currentLeagueName.text + " " + window.userView.divisionName.text + " " + window.userView.minRatingText.text);
			var shown = window.userView.GetComponentsInChildren<UserLeaderboardItem>();
			Assert.Equal(10, shown.Length);
			Assert.Equal(new[] { "71", "80" }, new[] { shown[0].rankText.text, shown[9].rankText.text });
			window.Close();
		}
	}
}
