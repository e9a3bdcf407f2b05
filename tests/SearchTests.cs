/*
 * Each test scripts a reply, opens the window, runs the engine loop until the result shows, and
 * then checks both the request's fields and the text the window sets.
 */
using Client;
using UnityEngine;
using Windows;
using Xunit;

/// <summary>
/// Searching for players and a player's profile, through their windows with the parts their scenes would hold.
/// </summary>
public class SearchTests {
	[Fact]
	public void ASearchListsThePlayersFound() {
		using (var game = new GameFixture()) {
			game.Register();
			game.server.SetReply("game.search.user", "{\"users\":[\"Rival\",\"Rick\"]}");
			var row = GameFixture.LoadScene<SearchResultItem>();
			row.gameObject.SetActive(false);
			// The callback links the search and results views back to the window, gives the
			// results view an inactive row to copy, and starts with the loader and both views
			// inactive.
			var window = GameFixture.LoadScene<SearchWindow>(w => {
				w.searchView.resultsView = w.resultsView.searchWindow = w;
				w.resultsView.memberPrefab = row.gameObject;
				w.searchView.loader.SetActive(false);
				w.searchView.gameObject.SetActive(false);
				w.resultsView.gameObject.SetActive(false);
			});
			EngineLoop.RunFrame();
			window.searchView.usernameInput.SetText("Ri");
			GameFixture.Tap(window.searchView.usernameButton);
			Assert.True(EngineLoop.RunUntil(() => window.resultsView.gameObject.activeSelf, 10));
			Assert.Equal("Ri", game.Last("game.search.user").fields["search"]);
			Assert.Equal("Searching for Players with: Ri", window.resultsView.title.text);
			// Each name in the reply gets one row, so two names give two rows.
			Assert.Equal(2, window.resultsView.GetComponentsInChildren<SearchResultItem>().Length);
			Assert.False(window.resultsView.noneFound.activeSelf);
			window.Close();
		}
	}

	[Fact]
	public void AProfileShowsThePlayersOutpost() {
		using (var game = new GameFixture()) {
			game.Register();
			int now = MongoDate.NowUTC.sec;
			// dateAdded is three days and 100 s, that is 259300 s, before the reply's time, and
			// the profile shows it as "3 Days ago".
			game.server.SetReply("game.outpost", "{\"time\":" + now + ",\"target\":{\"_id\":\"Stranger\",\"alliance\":\"Wolves\",\"dateAdded\":"
				+ (now - 3 * 86400 - 100) + ",\"commander\":{\"_id\":\"0\"}}}");
			var window = GameFixture.LoadScene<UserProfileWindow>();
			window.LoadUser("Stranger");
			Assert.True(EngineLoop.RunUntil(() => window.content.activeSelf, 10));
			Assert.Equal("Stranger Wolves 3 Days ago", window.usernameText.text + " " + window.allianceText.text + " " + window.dateJoinedText.text);
			Assert.StartsWith("COMMANDER: ", window.commmanderText.text);
			Assert.Equal(Color.gray, window.eliteSprite.config.color);
			window.Close();
		}
	}
}
