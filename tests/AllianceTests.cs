using Client;
using Client.Data;
using Client.Data.CodexData;
using Xunit;

public class AllianceTests {
	/// <summary>
	/// A game.outpost reply of the given fields, on a server clock equal to the device's.
	/// </summary>
	static void Reply(GameFixture game, string fields) {
		game.server.SetReply("game.outpost", "{\"time\":" + MongoDate.NowUTC.sec + (fields == "" ? "" : "," + fields) + "}");
		game.Send(new OutpostRequest());
	}

	[Fact]
	public void OnlyTheOutpostsAllianceIsTakenAndItIsDroppedWithIt() {
		using (var game = new GameFixture()) {
			Reply(game, "\"outpost\":{\"_id\":\"Commander\",\"alliance\":\"Wolves\"},\"alliance\":{\"_id\":\"w1\",\"name\":\"Wolves\"}");
			Assert.Equal("w1", game.client.alliance._id);

			Reply(game, "\"alliance\":{\"_id\":\"b1\",\"name\":\"Bears\"}");
			Assert.Equal("w1", game.client.alliance._id);
			Assert.Equal("w1", game.NewClient().alliance._id);

			Reply(game, "\"outpost\":{\"_id\":\"Commander\"}");
			Assert.False(game.client.IsInAlliance);
			Assert.False(game.NewClient().IsInAlliance);
		}
	}

	[Fact]
	public void VictoryPointsDecayOneAPeriodFromTheNewestEntries() {
		using (var game = new GameFixture()) {
			Reply(game, "");
			Codex.instance.PopulateFromJSON(new JSONWrapper("{\"allianceVictoryTime\":3600}"));
			int start = MongoDate.NowUTC.sec - 3700;
			var alliance = new Alliance();
			alliance.PopulateFromJSON(new JSONWrapper("{\"name\":\"Wolves\",\"victory\":[5,3],\"lastUpdated\":" + start + "}"));

			// One whole period: the newest non-zero entry loses one point; the 100 s left over still count.
			Assert.True(alliance.Update());
			Assert.Equal(new[] { 5, 2 }, alliance.victory.GetRange(0, 2));
			Assert.Equal(7, alliance.victoryPoints);
			Assert.Equal(start + 3600, alliance.lastUpdated.sec);

			Assert.False(alliance.Update());
			Assert.Equal(7, alliance.victoryPoints);
		}
	}
}
