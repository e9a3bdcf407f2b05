/*
 * Exercises the outpost's windows against the fixture's server after registration. Each test
 * builds a window with LoadScene and sets the state its views read: static selections, codex
 * values, and replies for the next request. It then runs frames so the views refresh, and checks
 * texts, visibility and the fields of the requests sent. Plain taps go straight to input elements,
 * but the swipe and the building tap go through a camera, so they depend on its screen-to-world
 * scale. Where one window opens another, the test loads that window's scene itself.
 */
using System;
using Client;
using Client.Data;
using Client.Data.CodexData;
using UnityEngine;
using Windows;
using Xunit;
using static TradeConversion.Conversion;

/// <summary>
/// The outpost's windows, on the codex and outpost of the registration reply: HQ 2, ArmsFactory 1,
/// MetalMine 1; 1,250 metal, 980 power, 50 gold; 100 oil, 40 of it used by the units at home.
/// </summary>
public class OutpostWindowTests {
	[Fact]
	public void BuildingInfoShowsTheUpgradeTheUpgradeUnderWayOrTheTopLevel() {
		using (var game = new GameFixture()) {
			game.Register();
			// The info window reads the building type from this static, so it is set before the
			// scene wakes; later tests set it again.
			BuildingInfoWindow.type = Building.Type.Headquarters;
			// Listing the sub-views makes Fill create them and their parts at any depth.
			var info = GameFixture.LoadScene<BuildingInfoWindow>(typeof(BuildingInfoUpgrade), typeof(BuildingInfoUpgrading), typeof(BuildingInfoMaxLevel), typeof(GeekSprite));
			EngineLoop.RunFrame();
			// HQ 3 needs MetalMine 2.
			Assert.True(info.upgradeView.gameObject.activeSelf);
			Assert.Equal("LVL 2\nMetalMine", info.upgradeView.requirementText.text);
			// The requirement is unmet, so the lock button shows instead of the upgrade button.
			Assert.Equal((true, false), (info.upgradeView.lockButton.gameObject.activeSelf, info.upgradeView.upgradeButton.gameObject.activeSelf));
			Assert.Equal(("2,000", "1,500", "01:00:00"), (info.upgradeView.metalText.text, info.upgradeView.powerText.text, info.upgradeView.timeText.text));

			int now = game.client.serverAdjustedUTC.sec;
			// Times come from the client's server-adjusted clock, so the half hour left does not
			// depend on the device's clock.
			game.server.SetReply("game.outpost", "{\"outpost\":{\"buildings\":{\"Headquarters\":{\"level\":2,\"status\":{\"start\":" + now
				+ ",\"end\":" + (now + 1800) + "}},\"MetalMine\":{\"level\":3}}}}");
			game.Send(new OutpostRequest());
			Assert.Equal((false, true), (info.upgradeView.gameObject.activeSelf, info.upgradingView.gameObject.activeSelf));
			// 1,200 gold an hour ^ 0.8: half an hour costs 690.
			EngineLoop.RunFrame();
			// The range leaves room for the time left to shrink before the frame runs.
			Assert.InRange(int.Parse(info.upgradingView.goldCostText.text), 689, 690);

			BuildingInfoWindow.type = Building.Type.MetalMine;
			// The reply put MetalMine at level 3, and the window shows the top-level panel for it.
			info.Refresh();
			Assert.Equal((false, true), (info.upgradingView.gameObject.activeSelf, info.maxLevelView.gameObject.activeSelf));
			info.Close();
		}
	}

	[Fact]
	public void TheUpgradingPanelOfABuildingWithNoUpgradeUnderWayCostsNoGold() {
		using (var game = new GameFixture()) {
			game.Register();
			BuildingInfoWindow.type = Building.Type.MetalMine;
			var upgrading = GameFixture.LoadScene<BuildingInfoUpgrading>(typeof(GeekSprite));
			EngineLoop.RunFrame();
			// The registration outpost gives MetalMine no status, so nothing is under way and the
			// cost is zero.
			Assert.Equal("0", upgrading.goldCostText.text);
			UnityEngine.Object.Destroy(upgrading.gameObject);
		}
	}

	[Fact]
	public void BuildViewCapsTheCountAtTheOilLeftAnd500AndMarksCostsAboveTheStock() {
		using (var game = new GameFixture()) {
			game.Register();
			var build = GameFixture.LoadScene<BuildView>(typeof(GeekSprite));
			// 60 oil left: 30 Scout Tanks at 2 oil, 60 and 30 metal and power each.
			build.selectedType = Unit.Type.LightTier1;
			// 1000 is requested, and Refresh is expected to lower it to what the oil allows.
			build.buildCount = 1000;
			build.Refresh();
			Assert.Equal("30", build.buildCountText.text);
			// Metal is 30 × 60 = 1,800, red because it exceeds the 1,250 held; power is 30 × 30 =
			// 900, within the 980 held; oil is 40 used plus 60 for the tanks.
			Assert.Equal(("1,800".SetRed(), "900", "100/100"), (build.metalCostText.text, build.powerCostText.text, build.oilOverviewText.text));

			// Siege Tanks need ArmsFactory 2 and Elite.
			build.selectedType = Unit.Type.HeavyTier1;
			GameFixture.Tap(build.incButton);
			// ArmsFactory is only level 1, so the increment leaves the count at 0.
			Assert.Equal("0", build.buildCountText.text);

			// With this much oil production, oil no longer limits the count, and the cap of 500
			// applies.
			Codex.instance.PopulateFromJSON(new JSONWrapper("{\"defaultOilProduction\":2000}"));
			build.selectedType = Unit.Type.JunkTier1;
			build.buildCount = 1000;
			build.Refresh();
			Assert.Equal("500", build.buildCountText.text);
			UnityEngine.Object.Destroy(build.gameObject);
		}
	}

	[Fact]
	public void ShortOfResourcesTheGoldValueIsShownAndConvertingBuildsWithGold() {
		using (var game = new GameFixture()) {
			game.Register();
			GameSettings.Init();
			Codex.instance.PopulateFromJSON(new JSONWrapper("{\"defaultOilProduction\":2000}"));
			var units = GameFixture.LoadScene<BuildUnitsWindow>();
			EngineLoop.RunFrame();
			var build = units.buildView;
			build.selectedType = Unit.Type.JunkTier1;
			// 500 units cost 10,000 metal and 5,000 power, which is 20 metal and 10 power each.
			build.buildCount = 500;
			GameFixture.Tap(build.buildButton);
			// The tap is expected to open this window, and its scene is loaded here with its
			// purchase panel and GameObject fields filled.
			var window = GameFixture.LoadScene<NotEnoughResourcesWindow>(typeof(PurchasePanel), typeof(GameObject));
			// 10,000 metal and 5,000 power are worth 40 + 25 gold; 50 are held.
			Assert.True(EngineLoop.RunUntil(() => window.goldRequiredText.text == "65", 5));
			Assert.Equal("15 more gold\nneeded", window.goldNeededText.text);
			// The player is 15 gold short, so converting is hidden and the smallest gold pack is
			// offered.
			Assert.Equal((false, PurchaseInfo.Type.tiny_gold), (window.convertGoldContainer.activeSelf, window.purchasePanel.purchaseType));

			// 1,500 metal and 750 power: 6 + 4 gold, which the player holds.
			build.selectedType = Unit.Type.LightTier1;
			build.buildCount = 25;
			GameFixture.Tap(build.buildButton);
			// 10 gold is within the 50 held, so the convert container shows.
			Assert.Equal(("10", true), (window.goldRequiredText.text, window.convertGoldContainer.activeSelf));
			game.server.SetReply("game.create", "{\"outpost\":{\"queueStart\":" + MongoDate.NowUTC.sec + ",\"queue\":[{\"type\":\"LightTier1\",\"amount\":25,\"duration\":30}]}}");
			GameFixture.Tap(window.convertButton);
			// Converting is expected to open the loading window; this stands for its scene.
			var loading = GameFixture.LoadScene<LoadingWindow>();
			Assert.True(EngineLoop.RunUntil(() => game.Last("game.create") != null, 10));
			var sent = game.Last("game.create").fields;
			Assert.Equal(("LightTier1", "25", "1"), (sent["unitType"], sent["amount"], sent["useGold"]));
			// Unity's bool conversion of an object is false once it is destroyed, so this checks
			// that the resources window has closed.
			Assert.False(window);
			// The reply's queue shows the production view with the unit's model; the loading window closes.
			Assert.True(EngineLoop.RunUntil(() => !loading, 10));
			Assert.Equal((false, true), (build.gameObject.activeSelf, units.buildingView.gameObject.activeSelf));
			Assert.Equal("LightTier1", units.buildingView.modelContainer.GetChild(0).name);
		}
	}

	[Fact]
	public void AQueueSlotShowsTheModelOfTheUnitTypeNowInIt() {
		using (var game = new GameFixture()) {
			game.Register();
			string queue = "{\"outpost\":{\"queueStart\":" + MongoDate.NowUTC.sec + ",\"queue\":[";
			game.server.SetReply("game.outpost", queue + "{\"type\":\"LightTier1\",\"amount\":3,\"duration\":30},{\"type\":\"JunkTier1\",\"amount\":5,\"duration\":30}]}}");
			game.Send(new OutpostRequest());
			// The model is cleared so the slot has to create it from the queue.
			var slot = GameFixture.LoadScene<BuildQueueDisplay>(s => s.model = null);
			EngineLoop.RunFrame();
			Assert.Equal("LightTier1", slot.model.name);

			// The Scout Tanks are done; the Junk units move into the first slot.
			game.server.SetReply("game.outpost", queue + "{\"type\":\"JunkTier1\",\"amount\":5,\"duration\":30}]}}");
			game.Send(new OutpostRequest());
			EngineLoop.RunFrame();
			// The count and the model follow the unit type now in the first slot.
			Assert.Equal(("5", "JunkTier1"), (slot.countText.text, slot.model.name));
		}
	}

	/// <summary>
	/// The unit cards, 14 units apart, page under a scroll area 20 units wide in the input camera's view.
	/// </summary>
	[Fact]
	public void AFingerSwipedAcrossTheUnitCardsPicksTheNextType() {
		using (var game = new GameFixture()) {
			game.Register();
			GameFixture.InputCamera();
			var scroller = GameFixture.LoadScene<BuildUnitScoller>(s => {
				var content = new GameObject("content").transform;
				content.parent = s.transform;
				// The card sits inside the content that the scroll area moves, and one page is one
				// card width of 14. The collider spans the full area 20 units wide, so it catches
				// the finger.
				s.target.transform.parent = content;
				s.area.target = content;
				s.area.pageWidth = 14;
				s.area.boundExtents = s.area.contentExtents = new Rect(-7, -5, 14, 10);
				s.area.gameObject.AddComponent<BoxCollider>().size = new Vector3(20, 10, 0);
				s.area.gameObject.AddComponent<InputElement>();
			});
			IInput last = null;
			// Keeps the last input the area received, so its type and position can be checked.
			scroller.area.GetComponent<InputElement>().inputAction += (element, action, input) => last = input;

			// 600 pixels to the left are 9.4 units, past half a page.
			Finger(new Vector2(800, 320), TouchPhase.Began);
			Finger(new Vector2(200, 320), TouchPhase.Moved);
			Finger(new Vector2(200, 320), TouchPhase.Ended);
			EngineLoop.RunFrame();
			// The drag went past half a page, so the area settles on page 1, and the last input is
			// the touch at the finger's final position.
			Assert.Equal((1, new Vector2(200, 320)), (scroller.area.pageX, last.GetPosition()));
			Assert.IsType<TouchInput>(last);
			Assert.Equal(UnitInfo.GetList()[1].type, scroller.window.selectedType);
		}
	}

	/// <summary>
	/// The outpost's camera looks straight down from 10 units over the middle of the map, its input
	/// catching the whole view; the Metal Mine's box stands there, 2 units wide.
	/// </summary>
	[Fact]
	public void ATapOnABuildingOpensItsInfoAndOneOnTheGroundNothing() {
		using (var game = new GameFixture()) {
			game.Register();
			var main = GameFixture.MainScene();
			GameFixture.LoadScene<OrderedCameraDispatcher>();
			GameFixture.LoadScene<OutpostWindow>(outpost => {
				var iso = outpost.isoCamera;
				// With no target, the camera keeps the position and the straight-down rotation set
				// here.
				iso.target = null;
				iso.gameObject.AddComponent<Camera>();
				iso.gameObject.AddComponent<GlobalCameraInputHandler>();
				iso.transform.position = new Vector3(0, 10, 0);
				iso.transform.rotation = Quaternion.Euler(90, 0, 0);
				// The input plane lies 1 unit below the camera, and its 100 × 100 collider catches
				// any pointer in the view.
				iso.primaryInput.transform.localPosition = new Vector3(0, -1, 0);
				iso.primaryInput.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 0);
				var mine = new GameObject("MetalMine").AddComponent<BuildingSelection>();
				mine.buildingType = Building.Type.MetalMine;
				// A 2-unit cube over the middle, which a tap 3.6 units to the side misses.
				mine.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
				mine.transform.parent = outpost.transform;
			});
			BuildingInfoWindow.type = Building.Type.Headquarters;

			// 200 pixels to the right is 3.6 units off the middle.
			GameFixture.Mouse(new Vector3(680, 320, 0), true);
			GameFixture.Mouse(new Vector3(680, 320, 0), false);
			// A tap on the ground starts no window load.
			Assert.False(WindowManager.defaultManager.isLoading);
			GameFixture.Mouse(new Vector3(480, 320, 0), true);
			GameFixture.Mouse(new Vector3(480, 320, 0), false);
			// The tap on the mine sets the static type and starts loading the info window.
			Assert.Equal((Building.Type.MetalMine, true), (BuildingInfoWindow.type, WindowManager.defaultManager.isLoading));
			// Stands for the info window's scene, so the load can finish.
			GameFixture.LoadScene<BuildingInfoWindow>(typeof(BuildingInfoUpgrade), typeof(BuildingInfoUpgrading), typeof(BuildingInfoMaxLevel), typeof(GeekSprite));
			Assert.True(EngineLoop.RunUntil(() => !WindowManager.defaultManager.isLoading, 5));
			WindowManager.defaultManager.closeWindow(main);
			UnityEngine.Object.Destroy(main.gameObject);
		}
	}

	/// <summary>
	/// Sets a single touch with finger id 3 in the given phase and runs a frame so the input
	/// handling sees it.
	/// </summary>
	static void Finger(Vector2 position, TouchPhase phase) {
		Input.SetTouches(new Touch { fingerId = 3, position = position, phase = phase });
		EngineLoop.RunFrame();
	}

	[Fact]
	public void TheQueuesCancelButtonCancelsTheArmsFactorysProduction() {
		using (var game = new GameFixture()) {
			game.Register();
			var view = GameFixture.LoadScene<BuildingView>();
			GameFixture.Tap(view.cancelButton);
			// The cancel is expected to open the loading window; this stands for its scene while
			// the request goes out.
			GameFixture.LoadScene<LoadingWindow>();
			Assert.True(EngineLoop.RunUntil(() => game.Last("game.cancelProduction") != null, 10));
			Assert.Equal("ArmsFactory", game.Last("game.cancelProduction").fields["buildingType"]);
			UnityEngine.Object.Destroy(view.gameObject);
		}
	}

	[Fact]
	public void TradeGivesEachPairsValueForTheInputCappedAtTheStock() {
		using (var game = new GameFixture()) {
			game.Register();
			GameSettings.Init();
			// Stock above its cap of 8,000 stays as it is.
			game.server.SetReply("game.outpost", "{\"outpost\":{\"buildings\":{\"Headquarters\":{\"level\":2}},\"resources\":{\"metal\":9000,\"power\":9000}}}");
			game.Send(new OutpostRequest());
			var trade = GameFixture.LoadScene<TradeConversion>(typeof(TextInputElement));
			// Trade value 0.8, and 0.05 from the headquarters; gold is not traded away.
			foreach (var (from, to, output) in new[] { (metal, power, "850"), (metal, gold, "3"), (power, metal, "850"), (power, gold, "4"), (gold, metal, "0") }) {
				trade.fromType = from;
				trade.toType = to;
				trade.inputAmount = 1000;
				// The output text updates on the next frame, not when the fields are set.
				EngineLoop.RunFrame();
				Assert.Equal(output, trade.outputAmount.text);
			}

			trade.fromType = metal;
			trade.toType = power;
			trade.inputAmount = 20000;
			EngineLoop.RunFrame();
			// The input is lowered to the 9,000 held, and 9,000 × 0.85 = 7,650.
			Assert.Equal(("9000", "7,650"), (trade.inputText.GetText(), trade.outputAmount.text));
			GameFixture.Tap(trade.convertButton);
			GameFixture.LoadScene<LoadingWindow>();
			Assert.True(EngineLoop.RunUntil(() => game.Last("game.exchangeResources") != null, 10));
			// The request carries the capped amount, not the 20,000 entered.
			Assert.Equal("9000", game.Last("game.exchangeResources").fields["amount"]);
			UnityEngine.Object.Destroy(trade.gameObject);
		}
	}
}
