using System.Linq;
using Client;
using Client.Data.CodexData;
using UnityEngine;
using Windows;
using Xunit;

/// <summary>
/// The commander window's views: the profile of each commander, and the inventory's slots.
/// </summary>
public class CommanderTests {
	/// <summary>
	/// The player, with the codex of the server stand-in's register reply: commanders 0 and 1, items
	/// 0 (attack 2, +1 a level) and 1 (luck 3 and speed 1, luck +1 a level), levels from exp 0, 100,
	/// 300, 600.
	/// </summary>
	static GameFixture Game(string outpost) {
		var game = new GameFixture();
		game.Register();
		SetOutpost(game, outpost);
		return game;
	}

	static void SetOutpost(GameFixture game, string outpost) {
		game.server.SetReply("game.outpost", "{\"outpost\":{\"commander\":{\"_id\":\"0\",\"exp\":150},\"commanders\":[150,600]," + outpost + "}}");
		game.Send(new OutpostRequest());
	}

	static string Items(int count) {
		return "[" + string.Join(",", Enumerable.Repeat("{\"id\":\"0\",\"level\":5}", count)) + "]";
	}

	[Fact]
	public void TheProfileShowsACommandersAttributesWithTheEquippedItemsAndMakesItActive() {
		using (var game = new GameFixture()) {
			// The register reply carries the outpost before the codex: the level follows the codex.
			Codex.instance.commanderLevels.Clear();
			game.Register();
			Assert.Equal(2, game.client.outpost.commander.currentLevel);
			SetOutpost(game, "\"inventoryEquipped\":[{\"id\":\"0\",\"level\":5},{\"id\":\"1\",\"level\":2},{\"id\":\"9\",\"level\":1}]");
			var view = GameFixture.LoadScene<CommanderProfileView>();

			// The active commander, level 2 by exp 150: 6, 12, 6 and 2; item 0 at level 5 adds attack 6,
			// item 1 at level 2 speed 1 and luck 4; item 9 is not in the codex.
			view.selected = "0";
			Assert.Equal("+12%\n+12%\n+7%\n+6%", view.statsText.text);
			Assert.False(view.swapButton.gameObject.activeSelf);

			// Commander 1, level 4 by its exp in "commanders": 18, 4, 11 and 6, with the same items.
			view.selected = "1";
			Assert.Equal("+24%\n+4%\n+12%\n+10%", view.statsText.text);
			Assert.Equal("LEVEL 4", view.currentLevelText.text);
			Assert.True(view.swapButton.gameObject.activeSelf);

			game.server.SetReply("game.changeCommander", "{\"outpost\":{\"commander\":{\"_id\":\"1\",\"exp\":600},\"commanders\":[150,600]}}");
			GameFixture.Tap(view.swapButton);
			Assert.True(WindowManager.defaultManager.isLoading);
			GameFixture.LoadScene<LoadingWindow>();
			Assert.True(EngineLoop.RunUntil(() => game.client.outpost.commander._id == "1", 10));
			Assert.Equal("1", game.Last("game.changeCommander").fields["commander"]);
			Assert.Null(WindowManager.defaultManager.getWindowOfType<LoadingWindow>());
			view.Refresh();
			Assert.False(view.swapButton.gameObject.activeSelf);
			UnityEngine.Object.Destroy(view.gameObject);
		}
	}

	[Fact]
	public void ItemsAreEquippedUpToFourAndStoredUpToEight() {
		using (var game = Game("\"inventoryEquipped\":" + Items(4) + ",\"inventory\":" + Items(8))) {
			var stored = GameFixture.LoadScene<CommanderStoredInventoryItem>(slot => slot.index = 1);
			var equipped = GameFixture.LoadScene<CommanderStoredInventoryItem>(slot => slot.isEquipped = true);
			EngineLoop.RunFrame();
			Assert.Equal(("Targeting Scope", "+6% Attack"), (stored.name.text, stored.bonus.text));

			// Full on both sides: neither the stored item nor the equipped one moves.
			GameFixture.Tap(stored.equipButton);
			GameFixture.Tap(equipped.equipButton);

			// Three equipped and seven stored: both move. The server refuses here, as on success the
			// slot opens the game window's commander window, a scene this machine has not.
			SetOutpost(game, "\"inventoryEquipped\":" + Items(3) + ",\"inventory\":" + Items(7));
			game.server.SetReply("game.inventory.equip", "{\"error\":{\"code\":1,\"desc\":\"Busy\"}}");
			game.server.SetReply("game.inventory.unequip", "{\"error\":{\"code\":1,\"desc\":\"Busy\"}}");
			GameFixture.Tap(stored.equipButton);
			GameFixture.Tap(equipped.equipButton);
			Assert.True(EngineLoop.RunUntil(() => game.Last("game.inventory.equip") != null && game.Last("game.inventory.unequip") != null, 10));
			Assert.Equal(new[] { "game.inventory.equip", "game.inventory.unequip" },
				game.server.requests.Select(r => r.command).Where(c => c.StartsWith("game.inventory")).OrderBy(c => c));
			var sent = game.Last("game.inventory.equip").fields;
			Assert.Equal(("0", "5"), (sent["itemId"], sent["itemLvl"]));
			UnityEngine.Object.Destroy(stored.gameObject);
			UnityEngine.Object.Destroy(equipped.gameObject);
		}
	}
}
