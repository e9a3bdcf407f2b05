/*
 * Covers three reward paths: a complete mission redeemed from the missions window, the daily
 * reward revealing its pack, and a promo code sent from the shop codes view. Each test scripts the
 * server reply, loads the window, taps its button, runs the engine loop until the visible result
 * appears, and then checks the request the server received.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Client;
using Client.Data;
using MissionsWindow;
using UnityEngine;
using Windows;
using Xunit;

public class RewardTests {
	[Fact]
	public void AMissionShowsTheRewardOfItsLevelAndIsRedeemedOnceComplete() {
		using (var game = new GameFixture()) {
			game.Register();
			GameSettings.Init();
			game.server.SetReply("game.outpost", "{\"outpost\":{\"missions\":{\"kill\":{\"current\":10,\"target\":10,\"level\":7}}}}");
			// Scripts the player's missions and sends an outpost request, so the client holds a
			// complete level-7 kill mission before the window loads.
			game.Send(new OutpostRequest());

			// A build mission is complete by the buildings of its own outpost: here a rival's level 3
			// arms factory, while the player has none.
			var rival = new Outpost();
			rival.PopulateFromJSON(new JSONWrapper("{\"buildings\":{\"ArmsFactory\":{\"level\":3}},"
				+ "\"missions\":{\"build\":{\"current\":1,\"target\":3,\"mod\":\"ArmsFactory\"}}}"));
			Assert.True(rival.IsMissionComplete("build"));

			// The missions window fills its display from the player's missions; level 7 takes the
			// reward the codex gives from level 5 (and up to 9), two Gold packs.
			var display = GameFixture.LoadScene<MissionDisplay>(d => d.progressBar.transform.parent = new GameObject("Bar").transform);
			var window = GameFixture.LoadScene<Windows.MissionsWindow>(w => w.missionDisplay = new List<MissionDisplay> { display });
			EngineLoop.RunFrame();
			Assert.Equal(("x2", BattlePackSprite.PackType.Gold), (display.packWinCount.text, display.battlePack.currentType));
			Assert.Equal("MISSION COMPLETE", display.counter.text);

			// Console output is captured until the "Rawplot: CompleteMission" line appears, and
			// then the previous writer is restored.
			var log = new StringWriter();
			var console = Console.Out;
			Console.SetOut(log);
			GameFixture.Tap(display.completeButton);
			// The complete button hides on the tap itself, before any reply is handled.
			Assert.False(display.completeButton.gameObject.activeSelf);
			Assert.True(EngineLoop.RunUntil(() => log.ToString().Contains("Rawplot: CompleteMission"), 10));
			Console.SetOut(console);
			Assert.Equal("kill", game.Last("game.rewards.mission").fields["mission"]);
			// The logged line carries the mission's level, 7, followed by its name.
			Assert.Contains("Rawplot: CompleteMission 7, kill", log.ToString());
			window.Close();
			UnityEngine.Object.Destroy(display.gameObject);
		}
	}

	[Fact]
	public void TheDailyRewardRevealsItsPack() {
		using (var game = new GameFixture()) {
			game.Register();
			GameSettings.Init();
			var window = GameFixture.LoadScene<DailyRewardWindow>();
			EngineLoop.RunFrame();
			Assert.Equal(("DAY 2", "???"), (window.dayText.text, window.battlePackText.text));
			// The reply's outpost refreshes the window before the pack is revealed.
			game.server.SetReply("game.rewards.dailyReward", "{\"battlePack\":2,\"outpost\":{\"syncId\":2}}");
			GameFixture.Tap(window.collectButton);
			// Pack 2 in the reply shows as a Gold pack once the text reads "REWARD!".
			Assert.True(EngineLoop.RunUntil(() => window.battlePackText.text == "REWARD!", 10));
			Assert.Equal(BattlePackSprite.PackType.Gold, window.battlePack.currentType);
			window.Close();
		}
	}

	[Fact]
	public void APromoCodeIsSentOnceTypedAndTheServersMessageShown() {
		using (var game = new GameFixture()) {
			game.Register();
			var view = GameFixture.LoadScene<ShopCodesView>(v => v.codeInput = new GameObject("code").AddComponent<TextInputElement>());
			// Tapping submit while the code is still empty sends nothing, so no loading state
			// begins.
			GameFixture.Tap(view.submitButton);
			Assert.False(WindowManager.defaultManager.isLoading);

			view.codeInput.SetText("SPRING");
			game.server.SetReply("game.rewards.promoCode", "{\"redeemMessage\":\"Enjoy 100 gold\"}");
			GameFixture.Tap(view.submitButton);
			var loading = GameFixture.LoadScene<LoadingWindow>();
			// The reply's redeemMessage appears verbatim on the loading window.
			Assert.True(EngineLoop.RunUntil(() => loading.messageText.text == "Enjoy 100 gold", 10));
			Assert.Equal("SPRING", game.Last("game.rewards.promoCode").fields["promoCode"]);
			LoadingWindow.Hide();
			UnityEngine.Object.Destroy(view.gameObject);
		}
	}
}
