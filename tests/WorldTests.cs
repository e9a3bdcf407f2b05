using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Client;
using Client.Data;
using UnityEngine;
using Windows;
using Xunit;

/// <summary>
/// The world map, incoming attacks, the battle replay and the editor's battle simulator.
/// </summary>
public class WorldTests {
	[Fact]
	public void AWorldAreaIsAskedForOnceThenServedFromTheCache() {
		using (var game = new GameFixture()) {
			// The map's camera and no area displays: its scene's parts that the scan reaches.
			var camera = new GameObject("Camera");
			camera.SetActive(false);
			camera.AddComponent<Camera>();
			var scene = new GameObject("WorldWindow");
			scene.SetActive(false);
			var world = scene.AddComponent<WorldWindow>();
			world.isoCamera = camera.AddComponent<IsoCamera>();
			world.areas = new WorldAreaDisplay[0];
			var scan = typeof(WorldWindow).GetMethod("ScanArea", BindingFlags.NonPublic | BindingFlags.Instance);

			// Tiles -8 to -1 make area -1, -16 to -9 area -2.
			scan.Invoke(world, new object[] { -8, -16 });
			Assert.True(EngineLoop.RunUntil(() => CacheManager.GetWorldArea(-1, -2) != null, 10));
			Assert.Equal(("-8", "-16"), (game.Last("game.world.scan").fields["x"], game.Last("game.world.scan").fields["y"]));
			scan.Invoke(world, new object[] { -1, -9 });
			EngineLoop.RunFrame();
			Assert.Single(game.server.requests, r => r.command == "game.world.scan");
			UnityEngine.Object.Destroy(scene);
			UnityEngine.Object.Destroy(camera);
		}
	}

	/// <summary>
	/// The map's camera looks straight down from 10 units over tile (44, 44), in area (5, 5); the
	/// world's building art carries its labels.
	/// </summary>
	[Fact]
	public void BuildingsStayInTheAreasAroundTheCameraAndGoElsewhere() {
		using (var game = new GameFixture()) {
			var art = (GameObject)Resources.Load("World/WorldBuilding");
			if (!art.GetComponent<World.WorldAreaBuilding>()) {
				var labelled = art.AddComponent<World.WorldAreaBuilding>();
				labelled.nameText = art.AddComponent<TextMesh>();
				labelled.positionText = art.AddComponent<TextMesh>();
			}
			foreach (var area in new[] { "{'_id':'0_0','1_1':'Home'}", "{'_id':'5_5','42_43':'Rival'}", "{'_id':'6_5','50_41':'Wolves'}" }) {
				var json = new WorldArea();
				json.PopulateFromJSON(new JSONWrapper(area.Replace('\'', '"')));
				CacheManager.Save(json);
			}
			var display = GameFixture.LoadScene<WorldAreaDisplay>(d => d.fog.fogMaterial = new Material());
			var world = GameFixture.LoadScene<WorldWindow>(w => {
				w.floorTiles = new[] { new GameObject("Floor") };
				w.areaPrefab = display.gameObject;
				w.isoCamera.target = null;
				w.isoCamera.gameObject.AddComponent<Camera>();
				w.isoCamera.transform.position = new Vector3(44.5f, 10, 44.5f);
				w.isoCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
			});
			EngineLoop.RunFrame();
			// Area (0, 0), where the map opened, lies outside areas (4, 4) to (6, 6).
			Assert.Equal(new[] { "Rival", "Wolves" }, world.buildings.Select(b => b.nameText.text).OrderBy(n => n));
		}
	}

	[Fact]
	public void AnIncomingAttackShowsItsETAUntilItArrives() {
		using (var game = new GameFixture()) {
			int now = game.client.serverAdjustedUTC.sec;
			game.server.SetReply("game.outpost", "{\"outpost\":{\"inbound\":{\"a\":{\"from\":\"Rival\",\"end\":" + (now + 3905)
				+ "},\"b\":{\"from\":\"_Raiders\",\"end\":" + (now - 5) + "}}}}");
			game.Send(new OutpostRequest());
			var soon = GameFixture.LoadScene<InboundUnitItem>();
			var arrived = GameFixture.LoadScene<InboundUnitItem>();
			soon.SetFleet(game.client.outpost.inbound["a"]);
			arrived.SetFleet(game.client.outpost.inbound["b"]);
			EngineLoop.RunFrame();
			// 1 h 05 min shows as 65 minutes.
			Assert.Contains("Rival", soon.infoText.text);
			Assert.Contains(">65<", soon.infoText.text);
			Assert.EndsWith("ATTACKING!", arrived.infoText.text);
			UnityEngine.Object.Destroy(soon.gameObject);
			UnityEngine.Object.Destroy(arrived.gameObject);
		}
	}

	[Fact]
	public void TheReplayGoesOnThroughTurnsWhereOneSideHasNoUnits() {
		using (var game = new GameFixture()) {
			game.Register();
			var mail = new Mail();
			mail.PopulateFromJSON(new JSONWrapper(("{'report':{'attackerInfo':{'username':'Commander'},'defenderInfo':{'username':'_Raiders'},"
				+ "'turns':[{'at':'LightTier1','ac':3,'dt':'JunkTier1','dc':0},{'at':'LightTier1','ac':0,'dt':'JunkTier1','dc':2}]}}").Replace('\'', '"')));
			var battle = GameFixture.LoadScene<Windows.BattleWindow>(b => {
				b.attackerBackground = new Material();
				b.defenderBackground = new Material();
				b.scrollThis = new Material();
			});
			battle.ShowBattle(mail.report);
			Assert.Equal((3, 0), (battle.attackerUnits.Count, battle.defenderUnits.Count));
			// Each turn runs 8 s.
			EngineLoop.RunFrame(8.5f);
			Assert.Equal((0, 2), (battle.attackerUnits.Count, battle.defenderUnits.Count));
		}
	}

	[Fact]
	public void TheBattleBarFollowsTheUnitsLeftAtTheFirstAndTheLastTurn() {
		var mail = new Mail();
		mail.PopulateFromJSON(new JSONWrapper(("{'battlePack':2,'report':{'victor':'Commander','attackerInfo':{'username':'Commander','units':{'LightTier1':100}},"
			+ "'defenderInfo':{'username':'_Raiders','units':{'HeavyTier1':60,'AirTier1':40}},'turns':[{'ak':20,'dk':10},{'ak':30,'dk':40}]}}").Replace('\'', '"')));
		var report = mail.report;
		// First turn: the defender has 90 of 100 left, the attacker all (0.999); the gap is 0.099.
		Assert.Equal(0.901, report.GetProgressFor("Commander", 0), 3);
		Assert.Equal(0.099, report.GetProgressFor("_Raiders", 0), 3);
		// Last turn: the defender has 50 left, the attacker 80 (the kills before this turn).
		Assert.Equal(0.625, report.GetProgressFor("Commander", 1), 3);
		Assert.Equal(0.375, report.GetProgressFor("_Raiders", 1), 3);
	}

	[Fact]
	public void AMissileFacesTheWayItFlies() {
		// The missile's art: a body holding a light, which Missle points along the flight.
		new GameObject("Light").transform.parent = ((GameObject)Resources.Load("Missle")).transform;
		var shooter = new GameObject("Shooter").AddComponent<BattleUnit>();
		shooter.battleEffect = shooter.gameObject.AddComponent<UnitBattleEffect>();
		shooter.battleEffect.flashSprites = new List<GameObject>();
		var target = new GameObject("Target").AddComponent<BattleUnit>();
		target.startPosition = target.transform.position = new Vector3(100, 0, 0);
		shooter.FireAt(target, 0, 2);
		global::BattleWindow.Missle missile = null;
		Assert.True(EngineLoop.RunUntil(() => (missile = (global::BattleWindow.Missle)UnityEngine.Object.FindObjectOfType(typeof(global::BattleWindow.Missle))) != null
			&& missile.transform.parent.position.x > 20, 5));
		Assert.True(missile.transform.forward.x > 0.5f);
		UnityEngine.Object.Destroy(missile.transform.parent.gameObject);
		UnityEngine.Object.Destroy(shooter.gameObject);
		UnityEngine.Object.Destroy(target.gameObject);
	}

	/// <summary>
	/// The simulator with the stats that Unity's Reset gives it, and each side's stacks as oil budgets.
	/// </summary>
	static BattleTest Simulator(BattleTest.TurnMode mode, BattleTest.UnitTest[] attackers, BattleTest.UnitTest[] defenders) {
		var battle = new GameObject("BattleTest").AddComponent<BattleTest>();
		typeof(BattleTest).GetMethod("Reset", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(battle, null);
		battle.turnMode = mode;
		battle.attackers.AddRange(attackers);
		battle.defenders.AddRange(defenders);
		return battle;
	}

	/// <summary>
	/// Runs the battle as OnGUI does and gives the named text that it shows.
	/// </summary>
	static string Fight(BattleTest battle, string text) {
		typeof(BattleTest).GetMethod("Process", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(battle, null);
		return Text(battle, text);
	}

	static string Text(BattleTest battle, string text) {
		return (string)typeof(BattleTest).GetField(text, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(battle);
	}

	static BattleTest.UnitTest Oil(BattleTest.UnitTest.Type type, int oil) {
		return new BattleTest.UnitTest { type = type, count = oil };
	}

	[Fact]
	public void ASimulatedBattleInWhichNoUnitCanKillEnds() {
		// Three light units deal 30 against a defense of 40.
		foreach (var mode in new[] { BattleTest.TurnMode.UntilDeath, BattleTest.TurnMode.MultiFire }) {
			var battle = Simulator(mode, new[] { Oil(BattleTest.UnitTest.Type.LightTier1, 9) }, new[] { Oil(BattleTest.UnitTest.Type.LightTier1, 9) });
			string left = null;
			var fight = new Thread(() => left = Fight(battle, "attackersRemaininglog")) { IsBackground = true };
			fight.Start();
			Assert.True(fight.Join(5000));
			Assert.EndsWith("LightTier1: 3\n", left);
			UnityEngine.Object.Destroy(battle.gameObject);
		}
	}

	[Fact]
	public void UntilDeathFiresEachLivingStackOnceARoundUntilASideIsGone() {
		// The fastest stack and the slowest, one unit each, fall to the return fire of their first turns.
		var battle = Simulator(BattleTest.TurnMode.UntilDeath, new[] { Oil(BattleTest.UnitTest.Type.LightTier1, 900) },
			new[] { Oil(BattleTest.UnitTest.Type.LightTier3, 7), Oil(BattleTest.UnitTest.Type.LightTier2, 1000), Oil(BattleTest.UnitTest.Type.HeavyTier1, 3) });
		Assert.StartsWith("Turns:\n\ndefenders LightTier3\ndefenders LightTier2\nattackers LightTier1\ndefenders HeavyTier1\n"
			+ "defenders LightTier2\nattackers LightTier1\ndefenders LightTier2\nattackers LightTier1\n", Fight(battle, "turns"));
		Assert.EndsWith("LightTier1: 0\n", Text(battle, "attackersRemaininglog"));
		UnityEngine.Object.Destroy(battle.gameObject);
	}

	[Fact]
	public void CarriedDamageKillsNoMoreUnitsThanTheTargetHas() {
		var battle = Simulator(BattleTest.TurnMode.Single, new BattleTest.UnitTest[0], new BattleTest.UnitTest[0]);
		battle.useRemainingDamage = true;
		battle.effectiveDefenseBonus = 2;
		var heavy = new BattleTest.UnitTest { type = BattleTest.UnitTest.Type.HeavyTier1, count = 1 };
		// A plane's 70 falls short of the heavy unit's doubled defense of 140 and is carried.
		Assert.Equal(0, battle.GetKills(new BattleTest.UnitTest { type = BattleTest.UnitTest.Type.AirTier1, count = 1 }, heavy));
		// Seven light units' 70 kill it outright; the carried 70 finds no unit left.
		Assert.Equal(1, battle.GetKills(new BattleTest.UnitTest { type = BattleTest.UnitTest.Type.LightTier1, count = 7 }, heavy));
		UnityEngine.Object.Destroy(battle.gameObject);
	}
}
