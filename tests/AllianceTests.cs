using System;
using System.Linq;
using System.Reflection;
using Client;
using Client.Data;
using Client.Data.CodexData;
using UnityEngine;
using Windows;
using Xunit;

public class AllianceTests {
	/// <summary>
	/// A game.outpost reply of the given fields, on a server clock equal to the device's.
	/// </summary>
	static void Reply(GameFixture game, string fields) {
		// With fields "" the reply is just {"time":N}; otherwise the fields follow a comma, as in
		// {"time":N,"alliance":{...}}.
		game.server.SetReply("game.outpost", "{\"time\":" + MongoDate.NowUTC.sec + (fields == "" ? "" : "," + fields) + "}");
		game.Send(new OutpostRequest());
	}

	[Fact]
	public void OnlyTheOutpostsAllianceIsTakenAndItIsDroppedWithIt() {
		using (var game = new GameFixture()) {
			// The outpost names Wolves as its alliance and the reply carries that alliance, so the
			// client takes w1.
			Reply(game, "\"outpost\":{\"_id\":\"Commander\",\"alliance\":\"Wolves\"},\"alliance\":{\"_id\":\"w1\",\"name\":\"Wolves\"}");
			Assert.Equal("w1", game.client.alliance._id);

			// An alliance with no outpost naming it leaves the kept one alone, both in this client
			// and in a new one made by the fixture.
			Reply(game, "\"alliance\":{\"_id\":\"b1\",\"name\":\"Bears\"}");
			Assert.Equal("w1", game.client.alliance._id);
			Assert.Equal("w1", game.NewClient().alliance._id);

			// An outpost without an alliance field drops the alliance from both clients.
			Reply(game, "\"outpost\":{\"_id\":\"Commander\"}");
			Assert.False(game.client.IsInAlliance);
			Assert.False(game.NewClient().IsInAlliance);
		}
	}

	[Fact]
	public void VictoryPointsDecayOneAPeriodFromTheNewestEntries() {
		using (var game = new GameFixture()) {
			Reply(game, "");
			// Sets the decay period to 3600 s; start lies 3700 s back, which is one whole period
			// plus 100 s.
			Codex.instance.PopulateFromJSON(new JSONWrapper("{\"allianceVictoryTime\":3600}"));
			int start = MongoDate.NowUTC.sec - 3700;
			var alliance = new Alliance();
			alliance.PopulateFromJSON(new JSONWrapper("{\"name\":\"Wolves\",\"victory\":[5,3],\"lastUpdated\":" + start + "}"));

			// One whole period: the newest non-zero entry loses one point; the 100 s left over still count.
			Assert.True(alliance.Update());
			Assert.Equal(new[] { 5, 2 }, alliance.victory.GetRange(0, 2));
			Assert.Equal(7, alliance.victoryPoints);
			// lastUpdated moves by whole periods only: start + 3600, which is 100 s short of now.
			Assert.Equal(start + 3600, alliance.lastUpdated.sec);

			// Only 100 s have passed since lastUpdated, less than a period, so Update reports no
			// change.
			Assert.False(alliance.Update());
			Assert.Equal(7, alliance.victoryPoints);

			// Two periods take two points, across entries.
			alliance.PopulateFromJSON(new JSONWrapper("{\"victory\":[5,1],\"lastUpdated\":" + (start - 3600) + "}"));
			// lastUpdated 7300 s back gives two periods: the 1 of [5,1] goes first, then the 5
			// loses one, giving [4,0].
			Assert.True(alliance.Update());
			Assert.Equal(new[] { 4, 0 }, alliance.victory.GetRange(0, 2));
		}
	}

	[Fact]
	public void LeavingTakesTheAllianceOutOfTheCache() {
		using (var game = new GameFixture()) {
			game.Register();
			Reply(game, "\"outpost\":{\"_id\":\"Commander\",\"alliance\":\"Wolves\"},\"alliance\":{\"_id\":\"w1\",\"name\":\"Wolves\"}");
			// The alliance is cached under its name and also set as the one the window views, so
			// the detail view opens on it.
			CacheManager.SaveAlliance(AllianceWindow.viewing = game.client.alliance);
			var main = GameFixture.MainScene();
			var view = GameFixture.LoadScene<AllianceDetailView>();
			game.server.SetReply("game.alliance.leave", "{\"outpost\":{\"_id\":\"Commander\"}}");
			GameFixture.Tap(view.leaveButton);
			// The loading window is loaded by hand after the tap, as its scene would hold it.
			GameFixture.LoadScene<LoadingWindow>();
			// The leave reply's outpost has no alliance, so the client drops it; by then the
			// cached Wolves entry must be gone too.
			Assert.True(EngineLoop.RunUntil(() => !game.client.IsInAlliance, 10));
			Assert.Null(CacheManager.GetAlliance("Wolves"));
			// Closing and destroying by hand keeps this main scene out of the static window
			// manager for later tests.
			WindowManager.defaultManager.closeWindow(main);
			UnityEngine.Object.Destroy(main.gameObject);
			UnityEngine.Object.Destroy(view.gameObject);
		}
	}

	[Fact]
	public void AMemberOfAnAllianceIsLedPastTheRegionTourStepThatAsksToJoinOne() {
		using (var game = new GameFixture()) {
			game.Register();
			Reply(game, "\"outpost\":{\"_id\":\"Commander\",\"alliance\":\"Wolves\"},\"alliance\":{\"_id\":\"w1\",\"name\":\"Wolves\"}");
			// Tutorial stages are static; these values put the region tour at stage 3, the step
			// that asks the player to join an alliance.
			TutorialWindow.ResourcesTourStage = 4;
			TutorialWindow.HasSeenNewMailTutorial = TutorialWindow.HasSeenFinalMessageTutorial = true;
			TutorialWindow.ArmyTourStage = 8;
			TutorialWindow.RegionTourStage = 3;
			// The region view in place of the outpost, with the empty slot of a member to come.
			var main = GameFixture.MainScene();
			main.outpostWindow = null;
			main.regionWindow = main.gameObject.AddComponent<RegionWindow>();
			main.regionWindow.isoCamera = main.gameObject.AddComponent<IsoCamera>();
			GameFixture.LoadScene<Transform>(t => t.gameObject.name = "PlayerBuildingEmpty(Clone)");
			var tutorial = GameFixture.LoadScene<TutorialWindow>(t => {
				new GameObject("CenterAnchor").transform.parent = t.transform;
				t.guiCamera.gameObject.AddComponent<Camera>();
			});
			// One frame lets the tutorial see the player's alliance and move the tour on to stage
			// 4.
			EngineLoop.RunFrame();
			Assert.Equal(4, TutorialWindow.RegionTourStage);
			Assert.StartsWith("The players and friends in your alliance", tutorial.mainText.text);
			// Reset so that the stages set here do not carry into other tests.
			TutorialWindow.ResetTutorial();
			WindowManager.defaultManager.closeWindow(main);
			UnityEngine.Object.Destroy(main.gameObject);
		}
	}

	[Fact]
	public void OneTapOfTheOwnerApprovesOnceHoweverOftenTheMembersReload() {
		using (var game = new GameFixture()) {
			game.Register();
			AllianceWindow.viewing = new Alliance();
			AllianceWindow.viewing.PopulateFromJSON(new JSONWrapper("{\"name\":\"Wolves\",\"owner\":\"Commander\",\"members\":{\"Rookie\":{\"status\":\"pending\"},\"Newbie\":{\"status\":\"pending\"}}}"));
			var view = GameFixture.LoadScene<AllianceMembersView>(v => v.memberPrefab = GameFixture.LoadScene<AllianceMemberItem>().gameObject);
			// The rows are rebuilt twice; the Single below also checks that Rookie's row is not
			// duplicated.
			view.Refresh();
			view.Refresh();
			var item = view.GetComponentsInChildren<AllianceMemberItem>().Single(i => i.username.text == "Rookie");
			// The private handler list, read by reflection, must hold one handler after the two
			// refreshes, or one tap would approve twice.
			var handlers = (Delegate)typeof(AllianceMemberItem).GetField("OnLeftButtonAction", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(item);
			Assert.Single(handlers.GetInvocationList());
			int taps = 0;
			// The counting handler is one more subscriber, so taps shows how often the delegate
			// fires per tap.
			item.OnLeftButtonAction += (member, label) => taps++;

			game.server.SetReply("game.alliance.approve", "{}");
			GameFixture.Tap(item.leftButton);
			Assert.Equal(1, taps);
			var loading = GameFixture.LoadScene<LoadingWindow>();
			Assert.True(EngineLoop.RunUntil(() => loading == null, 10));
			// The approve request names the member of the tapped row.
			Assert.Equal("Rookie", game.Last("game.alliance.approve").fields["name"]);
			UnityEngine.Object.Destroy(view.gameObject);
		}
	}
}
