/*
 * Drives the profile settings view end to end. A password and email submitted through it must
 * reach the game server as game.changePassword and, in the same pass, reach a mailing-list server
 * listening on ProxySetting.port. The reset-tutorial button must then clear a tour stage held in
 * the Tutorials key store.
 */
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Windows;
using Xunit;

public class ProfileTests {
	[Fact]
	public void TheProfileSettingsSaveTheAccountAndResetTheTutorial() {
		// The mailing list is reached, as the client's own server is, through the http_proxy setting.
		using (var game = new GameFixture())
		using (var mailingList = new Server("http://+:" + ProxySetting.port + "/", Path.Combine(AppContext.BaseDirectory, "replies"))) {
			mailingList.Start();
			game.Register();
			GameSettings.Init();
			// The callback fills in the view's password, email and contact parts before the view
			// is used, and the tick box also gets its own tick object.
			var view = GameFixture.LoadScene<MyProfileSettingsView>(v => {
				v.password = new GameObject("password").AddComponent<TextInputElement>();
				v.email = new GameObject("email").AddComponent<TextInputElement>();
				v.contact = new GameObject("contact").AddComponent<TickBox>();
				v.contact.tick = new GameObject("tick");
			});
			view.password.SetText("secret");
			view.email.SetText("me@example.com");
			GameFixture.Tap(view.submitButton);
			Assert.True(WindowManager.defaultManager.isLoading);
			var loading = GameFixture.LoadScene<LoadingWindow>();
			// Both conditions must hold within 10 s: the loading window shows its success text and
			// the mailing list has seen at least one request. The contact tick reaches both
			// servers as "1".
			Assert.True(EngineLoop.RunUntil(() => loading.messageText.text == "Updated!" && mailingList.requests.Count > 0, 10));
			var sent = game.Last("game.changePassword").fields;
			Assert.Equal(("secret", "me@example.com", "1"), (sent["newPassword"], sent["newEmail"], sent["contact"]));
			var post = mailingList.requests.Single().fields;
			Assert.Equal(("me@example.com", "1", "Commander"), (post["email"], post["contact"], post["username"]));
			LoadingWindow.Hide();

			// A tour's stage is kept in the "Tutorials" store, read again by a new store, until reset.
			TutorialWindow.ItemsTourStage = 2;
			Assert.Equal("2", FileKeyStore.Get("Tutorials", FileKeyStore.StorageType.PlayerPrefs).GetValue("ItemsTourStage"));
			GameFixture.Tap(view.resetTutorialButton);
			Assert.Equal(0, TutorialWindow.ItemsTourStage);
			Assert.Null(FileKeyStore.Get("Tutorials", FileKeyStore.StorageType.PlayerPrefs).GetValue("ItemsTourStage"));
			UnityEngine.Object.Destroy(view.gameObject);
		}
	}
}
