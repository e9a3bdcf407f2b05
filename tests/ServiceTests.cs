/*
 * Exercises the services through their public entry points, driving each one with the engine loop
 * and the fixture's scripted replies. The purchase tests share Reloaded, which builds a fresh
 * ClientPurchaseManager, so their assertions see the purchase log as it was stored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Client;
using Client.Data.CodexData;
using UnityEngine;
using Util;
using Windows;
using Xunit;

/// <summary>
/// The services that InitWindow starts: crash reports, alerts, remote actions, the store and
/// world events.
/// </summary>
public class ServiceTests {
	[Fact]
	public void CrashReportsAreRemovedOnlyOnceTheServerHasThem() {
		using (var game = new GameFixture()) {
			GameSettings.Init();
			GameSettings.instance.definition.crashLogURL.defaultedValue = game.client.serverAddress;
			EngineLoop.AddCrashReport("NullReferenceException at Outpost.Update");
			game.server.SetReply("common.crashReport", "{\"error\":{\"code\":500,\"desc\":\"Down\"}}");
			CrashLogger.ReportCrashes();
			Assert.True(EngineLoop.RunUntil(() => game.Last("common.crashReport") != null, 10));
			// RunUntil returns false when its condition stays unmet for the whole second, so after
			// the 500 error the report must still be present.
			Assert.False(EngineLoop.RunUntil(() => CrashReport.reports.Length == 0, 1));

			game.server.SetReply("common.crashReport", "{}");
			CrashLogger.ReportCrashes();
			Assert.True(EngineLoop.RunUntil(() => CrashReport.reports.Length == 0, 10));
			// crash_logs is a JSON array. Wrapping it as the "all" member lets JSONWrapper read it
			// as a list, whose single entry's content is the reported text.
			var logs = new JSONWrapper("{\"all\":" + game.Last("common.crashReport").fields["crash_logs"] + "}").GetList<JSONWrapper>("all");
			Assert.Equal("NullReferenceException at Outpost.Update", logs.Single().GetString("content", null));
		}
	}

	[Fact]
	public void AlertsWhoseCriteriaHoldReachTheAlertWindow() {
		using (var game = new GameFixture()) {
			game.Register();
			GameSettings.Init();
			ReflectiveStrings.Add("[[username]]", () => game.client.Username);
			Criteria.AddCriteria("hqlevel", () => new LanmeLinCriteria());
			Criteria.AddCriteria("password", () => new LanmeLinPasswordCritera());
			Criteria.AddCriteria("elite", () => new LanmeLinEliteCriteria());
			Alerts.Init();
			Alerts.AddHandler("internal", new GameObject().AddComponent<LanmeLinAlertHandler>());
			AlertGroupDefinition shop = null, profile = null;
			Assert.True(GameSettings.instance.definition.GetAlert(ref shop, "ShopWindow"));

			// The shop's offer waits for its third impression.
			for (int i = 0; i < 2; i++) {
				Alerts.TryTriggerAlert(shop);
				Assert.False(WindowManager.defaultManager.isLoading);
			}
			Alerts.TryTriggerAlert(shop);
			Assert.True(WindowManager.defaultManager.isLoading);
			var window = GameFixture.LoadScene<AlertWindow>();
			Assert.True(EngineLoop.RunUntil(() => window.messageText.text.StartsWith("Have a look"), 5));

			// A player without email, HQ level 2, is asked for one.
			Assert.True(GameSettings.instance.definition.GetAlert(ref profile, "MyProfileWindow"));
			// The profile alert's text is read at once from the AlertWindow that the shop alert
			// opened.
			Alerts.TryTriggerAlert(profile);
			Assert.StartsWith("Commander, keep", window.messageText.text);
			window.Close();
			GlobalCameraInputHandler.SetEnabled(true);
		}
	}

	[Fact]
	public void AnAlertButtonHandsItsRemoteActionOn() {
		using (var game = new GameFixture()) {
			game.Register();
			var alert = new AlertDefinition();
			alert.PopulateFromJSON(new JSONWrapper("{\"body\":\"Our terms have changed.\",\"buttons\":[{\"text\":\"Later\"},"
				+ "{\"text\":\"Read\",\"action\":{\"type\":\"external\",\"payload\":\"http://www.game-site.example/termsofuse\"}}]}"));
			// The handler is attached before the alert shows and detached right after the tap, so
			// only the action from this tap is recorded.
			RemoteAction asked = null;
			Action<RemoteAction> onAction = a => asked = a;
			RemoteActionManager.onRemoteAction += onAction;
			Assert.True(AlertWindow.Show(alert));
			var window = GameFixture.LoadScene<AlertWindow>();
			// The button that carries an action becomes the yes button, labelled "Read".
			Assert.True(EngineLoop.RunUntil(() => window.yesButtonText.text == "Read", 5));
			GameFixture.Tap(window.yesButton);
			RemoteActionManager.onRemoteAction -= onAction;
			Assert.Equal(("external", "http://www.game-site.example/termsofuse"), (asked.type, asked.payload));
			// After the tap, the window manager no longer holds an AlertWindow.
			Assert.Null(WindowManager.defaultManager.getWindowOfType<AlertWindow>());
		}
	}

	[Fact]
	public void RemoteActionsOpenAddressesAndPostInTheBackground() {
		using (var game = new GameFixture()) {
			GameSettings.Init();
			GameSettings.instance.buildSettings.projectKey = "project";
			var handler = new GameObject().AddComponent<DefaultURLRemoteActionHandler>();
			var log = new StringWriter();
			var console = Console.Out;
			Console.SetOut(log);
			// An external action ends in an OpenURL line on the captured console.
			RemoteActionManager.HandleRemoteAction(new RemoteAction { type = "external", payload = "http://www.game-site.example/privacypolicy" });
			Console.SetOut(console);
			Assert.Contains("OpenURL http://www.game-site.example/privacypolicy", log.ToString());

			// A background action whose payload is the server's address posts to that address,
			// carrying the projectKey set above as its key field.
			RemoteActionManager.HandleRemoteAction(new RemoteAction { type = "background", payload = game.client.serverAddress });
			Assert.True(EngineLoop.RunUntil(() => game.server.requests.Any(r => r.fields["key"] == "project"), 10));
			UnityEngine.Object.Destroy(handler.gameObject);
		}
	}

	[Fact]
	public void GoldIsKeptOnlyWhenPaidAndItsReceiptGoesToTheServer() {
		using (var game = new GameFixture()) {
			game.Register();
			GameSettings.Init();
			ClientPurchaseManager.Init();
			string gold = PurchaseInfo.ProductID(PurchaseInfo.Type.tiny_gold);
			StoreManager.instance.Init(new List<StoreProduct> { new StoreProduct(gold, StoreProductType.CONSUMABLE) });
			string failure = null;
			Action<StorePurchase, string> failed = (p, reason) => failure = reason;
			StoreManager.OnPurchaseFailed += failed;
			// Without a paid answer from BillingService, the purchase fails with a reason starting
			// "Unpaid" and nothing is stored.
			ClientPurchaseManager.Purchase(gold);
			StoreManager.OnPurchaseFailed -= failed;
			Assert.StartsWith("Unpaid", failure);
			Assert.Empty(Reloaded());

			// The paid answer is set for this one purchase and reset with null right after it.
			BillingService.AnswerPaidForTest("receipt-1");
			ClientPurchaseManager.Purchase(gold);
			BillingService.AnswerPaidForTest(null);
			// Timing starts once the purchase is stored, for the ping check at the end.
			var paidAt = Stopwatch.StartNew();
			Assert.Equal("receipt-1", Reloaded().Single().receipt);

			// Validation shows the loading window, then asks the server.
			Assert.True(EngineLoop.RunUntil(() => WindowManager.defaultManager.isLoading, 5));
			GameFixture.LoadScene<LoadingWindow>();
			game.server.SetReply("common.iap.purchase", "{\"purchase\":{\"valid\":true}}");
			// The stored entry becomes redeemed only after the server replies that the purchase is
			// valid.
			Assert.True(EngineLoop.RunUntil(() => Reloaded().Single().redeemed, 10));
			var sent = game.Last("common.iap.purchase").fields;
			Assert.Equal(new[] { gold, "receipt-1", "true" }, new[] { sent["type"], sent["receipt"], sent["billingV3"] });

			// The ping scheduled 10 s on comes after 9 s at the soonest.
			Func<int> pings = () => game.server.requests.Count(r => r.command == "game.outpost");
			// Waits until almost 9 s after the purchase, counts the outpost pings, and then
			// expects a new one within 3 s more, which places the ping between roughly 9 and 12 s.
			EngineLoop.RunUntil(() => paidAt.Elapsed.TotalSeconds > 8.9, 10);
			int before = pings();
			Assert.True(EngineLoop.RunUntil(() => pings() > before, 3));
		}
	}

	[Fact]
	public void TheFacebookPaymentAnsweredUnpaidLeavesNoPendingReceipt() {
		using (var game = new GameFixture()) {
			game.Register();
			GameSettings.Init();
			ClientPurchaseManager.Init();
			string gold = PurchaseInfo.ProductID(PurchaseInfo.Type.small_gold);
			var store = new GameObject("StoreManagerFacebook").AddComponent<StoreManagerFacebook>();
			store.Init(new List<StoreProduct> { new StoreProduct(gold, StoreProductType.CONSUMABLE) });
			game.server.SetReply("common.iap.pending", "{\"requestID\":\"p1\"}");
			StorePurchase failed = null;
			Action<StorePurchase, string> onFailed = (p, reason) => failed = p;
			StoreManager.OnPurchaseFailed += onFailed;
			// Purchase must return true at once, and the failure arrives only later, through
			// OnPurchaseFailed.
			Assert.True(ClientPurchaseManager.Purchase(gold));
			Assert.True(EngineLoop.RunUntil(() => failed != null, 10));
			StoreManager.OnPurchaseFailed -= onFailed;
			Assert.Equal(gold, game.Last("common.iap.pending").fields["productId"]);
			Assert.Equal(gold, failed.product.id);
			// The stored log must hold no entry for this product.
			Assert.DoesNotContain(Reloaded(), p => p.type == gold);
			UnityEngine.Object.Destroy(store.gameObject);
		}
	}

	/// <summary>
	/// The purchase log as a new ClientPurchaseManager loads it.
	/// </summary>
	static List<PurchaseRequest.PurchaseInfo> Reloaded() {
		// Adding the component loads the stored log. Its object is destroyed straight away, but
		// its cache is still returned.
		var manager = new GameObject().AddComponent<ClientPurchaseManager>();
		UnityEngine.Object.Destroy(manager.gameObject);
		return manager.cache;
	}

	[Fact]
	public void EventsAreListedWhileLoggedInAndDetailsAskedAtMostEvery120s() {
		using (var game = new GameFixture()) {
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			game.server.SetReply("game.events.list", "{\"events\":[{\"x\":1,\"startDate\":" + (now - 7200) + ",\"endDate\":" + (now - 3600) +
				"},{\"x\":2,\"startDate\":" + (now - 60) + ",\"endDate\":" + (now + 3600) + "}]}");
			// Events are cleared first. Even after a frame has run, no list request goes out
			// before Register.
			EventsManager.events.Clear();
			EventsManager.Init();
			EngineLoop.RunFrame();
			Assert.Null(game.Last("game.events.list"));
			game.Register();
			Assert.True(EngineLoop.RunUntil(() => EventsManager.CurrentEvent() != null, 10));
			// Of the two events, x 1 ended an hour ago and x 2 runs until an hour from now, so the
			// current event is x 2.
			Assert.Equal(2, EventsManager.CurrentEvent().x);

			// Two back-to-back calls must send only one request, since details are asked for at
			// most every 120 s.
			EventsManager.GetEventDetails();
			EventsManager.GetEventDetails();
			Assert.True(EngineLoop.RunUntil(() => game.Last("game.events.current") != null, 10));
			Assert.Equal(1, game.server.requests.Count(r => r.command == "game.events.current"));
		}
	}
}
