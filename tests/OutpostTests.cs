using Client;
using Client.Data;
using Client.Data.CodexData;
using Xunit;

public class OutpostTests {
	const string Buildings = "\"buildings\":{\"MetalMine\":{\"level\":2},\"PowerPlant\":{\"level\":1},"
		+ "\"MetalStorage\":{\"level\":1},\"PowerStorage\":{\"level\":1}}";

	/// <summary>
	/// Sets the client's server clock to the device's and fills the codex: metal (1 + rbm 3) and
	/// power (2 + rbg 2) a second, × (1 + resourceBonus 0.5 + premium 0.5), caps 1000 + 500 and 800 + 100.
	/// </summary>
	static GameFixture Game() {
		var game = new GameFixture();
		game.server.SetReply("game.outpost", "{\"time\":" + MongoDate.NowUTC.sec + "}");
		game.Send(new OutpostRequest());
		Codex.instance.PopulateFromJSON(new JSONWrapper("{\"storageBaseMetal\":1000,\"storageBasePower\":800,"
			+ "\"defaultMetalProduction\":1,\"defaultPowerProduction\":2,\"premiumResourceBonus\":0.5,\"buildings\":{"
			+ "\"MetalMine\":[{\"bonus\":{\"rbm\":1}},{\"bonus\":{\"rbm\":3,\"resourceBonus\":0.5}}],"
			+ "\"PowerPlant\":[{\"bonus\":{\"rbg\":2}}],\"MetalStorage\":[{\"bonus\":{\"sbm\":500}}],"
			+ "\"PowerStorage\":[{\"bonus\":{\"sbg\":100}}]}}"));
		return game;
	}

	static Outpost Snapshot(string fields) {
		var outpost = new Outpost();
		outpost.PopulateFromJSON(new JSONWrapper("{" + Buildings + "," + fields + "}"));
		return outpost;
	}

	static int Ago(int seconds) {
		return MongoDate.NowUTC.sec - seconds;
	}

	[Fact]
	public void ResourcesGrowWithBonusesUpToTheStorageCap() {
		using (Game()) {
			// Premium: 8 a second for 100 s; power would reach 1500 but stops at 900.
			var premium = Snapshot("\"lastUpdate\":" + Ago(100) + ",\"premium\":" + Ago(-3600)
				+ ",\"resources\":{\"metal\":100,\"power\":700,\"gold\":50}").resources;
			Assert.InRange(premium.metal, 100 + 8 * 99, 100 + 8 * 102);
			Assert.Equal(900, premium.power);
			Assert.Equal(50, premium.gold);

			// Premium over: 6 a second; metal stored above its cap is kept, not lowered.
			var plain = Snapshot("\"lastUpdate\":" + Ago(100) + ",\"premium\":" + Ago(10)
				+ ",\"resources\":{\"metal\":2000,\"power\":0}").resources;
			Assert.Equal(2000, plain.metal);
			Assert.InRange(plain.power, 6 * 99, 6 * 102);
		}
	}

	[Fact]
	public void AFinishedBuildQueueMovesIntoTheUnits() {
		using (var game = Game()) {
			const string Queue = ",\"units\":{\"LightTier1\":10,\"JunkTier1\":20},\"queue\":["
				+ "{\"type\":\"LightTier1\",\"amount\":3,\"duration\":30},{\"type\":\"JunkTier1\",\"amount\":5,\"duration\":45.4}]";
			int updates = 0;

			// The queue runs as one block of 75 s from queueStart.
			var building = Snapshot("\"queueStart\":" + Ago(50) + Queue);
			game.client.OnOutpostUpdated += () => updates++;
			Assert.InRange(building.BuildQueueTimeLeft(), 24, 26);
			Assert.False(building.IsBuildQueueComplete());
			building.Update();
			Assert.Equal(10, building.GetShip(Unit.Type.LightTier1).amount);
			Assert.Equal(2, building.queue.Count);
			Assert.Equal(0, updates);

			var done = Snapshot("\"queueStart\":" + Ago(100) + Queue);
			Assert.InRange(done.BuildQueueTimeLeft(), -26, -24);
			Assert.True(done.IsBuildQueueComplete());
			done.Update();
			Assert.Equal(13, done.GetShip(Unit.Type.LightTier1).amount);
			Assert.Equal(25, done.GetShip(Unit.Type.JunkTier1).amount);
			Assert.Empty(done.queue);
			Assert.Equal(1, updates);

			// An empty queue is never complete, so nothing more is raised.
			Assert.False(done.IsBuildQueueComplete());
			done.Update();
			Assert.Equal(1, updates);
		}
	}

	[Fact]
	public void ResourcesAndShieldsRunOnTheServersClock() {
		using (var game = Game()) {
			// The device's clock is 10 minutes fast: 100 s of production at 6 a second, not 700 s.
			int server = MongoDate.NowUTC.sec - 600;
			game.server.SetReply("game.outpost", "{\"time\":" + server + "}");
			game.Send(new OutpostRequest());
			var resources = Snapshot("\"lastUpdate\":" + (server - 100) + ",\"resources\":{\"power\":0}").resources;
			Assert.InRange(resources.power, 6 * 99, 6 * 102);

			// Shields: active until their end, then recharging for the cooldown of 3600 s.
			Codex.instance.PopulateFromJSON(new JSONWrapper("{\"shieldCooldown\":3600}"));
			Assert.Equal(Outpost.ShieldState.Active, Snapshot("\"shield\":" + (server + 60)).HasShield());
			Assert.Equal(Outpost.ShieldState.Recharging, Snapshot("\"shield\":" + (server - 600)).HasShield());
			Assert.Equal(Outpost.ShieldState.NotActive, Snapshot("\"shield\":" + (server - 4000)).HasShield());

			game.server.SetReply("game.outpost", "{\"time\":" + MongoDate.NowUTC.sec + "}");
			game.Send(new OutpostRequest());
		}
	}
}
