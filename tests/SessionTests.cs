/*
 * Checks session setup: registering and the stored login that a new client picks up, the username
 * window's login, register and link buttons, and the reminders and sound toggle. The reminder test
 * checks the scheduled list both after the component starts and after Register, clearing it in
 * between.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Client;
using Client.Data;
using Client.Data.CodexData;
using UnityEngine;
using Windows;
using Xunit;

public class SessionTests {
	[Fact]
	public void RegisterLogsInAndKeepsTheOutpost() {
		using (var game = new GameFixture()) {
			int codexVersion = Codex.instance.version;
			bool loggedIn = false;
			game.client.OnLogin += () => loggedIn = true;
			game.Register();

			var sent = game.Last("guest.register").fields;
			Assert.Equal("Commander", sent["registerUsername"]);
			Assert.Equal(SessionHandler.clientId, sent["registerPassword"]);
			Assert.Equal(codexVersion.ToString(), sent["codexVersion"]);
			// A client without an outpost yet sends syncIdOutpost -1.
			Assert.Equal("-1", sent["syncIdOutpost"]);
			Assert.True(sent.ContainsKey("syncIdAlliance"));

			Assert.True(loggedIn && game.client.isLoggedIn);
			Assert.Equal("Commander", game.client.Username);
			Assert.Equal(2, game.client.outpost.GetBuilding(Building.Type.Headquarters).level);
			// Registering replaces the codex, so its version is 7 whatever it was before.
			Assert.Equal(7, Codex.instance.version);
			Assert.Equal(7, Codex.instance.Get(Unit.Type.LightTier1).speed);

			// A second client from the same fixture is logged in and holds the outpost without
			// registering again.
			var again = game.NewClient();
			Assert.True(again.isLoggedIn);
			Assert.Equal(2, again.outpost.GetBuilding(Building.Type.Headquarters).level);
		}
	}

	[Fact]
	public void UsernameWindowLogsInOrRegistersAndOpensItsLinks() {
		using (var game = new GameFixture()) {
			GameSettings.Init();
			var links = new GameObject().AddComponent<DefaultURLRemoteActionHandler>();
			var window = GameFixture.LoadScene<UsernameWindow>(typeof(TextInputElement), typeof(GameObject), typeof(CameraInputHandler));
			Assert.True(EngineLoop.RunUntil(() => !WindowManager.defaultManager.isLoading, 5));

			var log = new StringWriter();
			var console = Console.Out;
			Console.SetOut(log);
			GameFixture.Tap(window.termsOfUse);
			GameFixture.Tap(window.recoverPassword);
			Console.SetOut(console);
			Assert.Contains("OpenURL http://www.game-site.example/termsofuse", log.ToString());
			Assert.Contains("OpenURL http://www.game-site.example/resetpassword", log.ToString());

			// A login the server refuses leaves its message on the loading window, and this window open.
			game.server.SetReply("guest.login", "{\"error\":{\"code\":7,\"desc\":\"Wrong password\"}}");
			// Spaces around the name are trimmed before sending, and the register name's trailing
			// space below is trimmed too.
			window.loginUsername.SetText(" Commander ");
			window.loginPassword.SetText("bad");
			GameFixture.Tap(window.playButton);
			var loading = GameFixture.LoadScene<LoadingWindow>();
			Assert.True(EngineLoop.RunUntil(() => loading.messageText.text == "Wrong password", 10));
			var sent = game.Last("guest.login").fields;
			Assert.Equal(("Commander", "bad"), (sent["loginUsername"], sent["loginPassword"]));
			// The window still exists under Unity's object bool conversion, and the loading window
			// offers its close button.
			Assert.True(window && loading.closeButton.gameObject.activeSelf);
			Assert.False(game.client.isLoggedIn);
			LoadingWindow.Hide();

			// With the login view hidden, the play button registers instead of logging in.
			window.loginView.SetActive(false);
			window.registerUsername.SetText("Rookie ");
			GameFixture.Tap(window.playButton);
			GameFixture.LoadScene<LoadingWindow>();
			// !window becomes true once the window is destroyed after a successful register.
			Assert.True(EngineLoop.RunUntil(() => !window, 10));
			Assert.Equal("Rookie", game.Last("guest.register").fields["registerUsername"]);
			Assert.True(game.client.isLoggedIn);
			Assert.Null(WindowManager.defaultManager.getWindowOfType<LoadingWindow>());
			UnityEngine.Object.Destroy(links.gameObject);
		}
	}

	[Fact]
	public void RemindersAreScheduledOnStartAndLoginAndTheSoundToggles() {
		using (var game = new GameFixture()) {
			var manager = new GameObject().AddComponent<LanmeLinNotificationManager>();
			EngineLoop.RunFrame();
			AssertReminders();
			// Clearing the list means the second check sees only what login scheduled.
			LocalNotifications.scheduled.Clear();
			game.Register();
			AssertReminders();
			UnityEngine.Object.Destroy(manager.gameObject);

			var sound = GameFixture.LoadScene<SoundToggleButton>();
			EngineLoop.RunFrame();
			Assert.Equal("SOUND ON", sound.textMesh.text);
			GameFixture.Tap(sound.input);
			// Sound off sets the volume to 0 and stores 0 under GameSettings_SoundOn, which reads
			// as 1 when unset.
			Assert.Equal(("SOUND OFF", 0f, 0), (sound.textMesh.text, AudioListener.volume, PlayerPrefs.GetInt("GameSettings_SoundOn", 1)));
			GameFixture.Tap(sound.input);
			Assert.Equal(("SOUND ON", 1f), (sound.textMesh.text, AudioListener.volume));
			UnityEngine.Object.Destroy(sound.gameObject);
		}
	}

	/// <summary>
	/// The six reminders, each once, at +1, 2, 3, 5, 7 and 14 days.
	/// </summary>
	static void AssertReminders() {
		Assert.Equal(new[] { "Daily1", "Daily2", "Daily3", "Daily4", "Weekly1", "Weekly2" }, LocalNotifications.scheduled.Select(n => n.id));
		// Days are rounded, so a reminder a few seconds off a whole day still counts; for example,
		// 4.9999 days reads as 5.
		Assert.Equal(new[] { 1, 2, 3, 5, 7, 14 }, LocalNotifications.scheduled.Select(n => (int)Math.Round((n.when - DateTime.Now).TotalDays)));
	}
}
