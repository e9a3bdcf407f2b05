using System;
using System.Collections.Generic;
using Client;
using Client.Data;
using Client.Data.CodexData;
using UnityEngine;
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
			Assert.Equal("-1", sent["syncIdOutpost"]);
			Assert.True(sent.ContainsKey("syncIdAlliance"));

			Assert.True(loggedIn && game.client.isLoggedIn);
			Assert.Equal("Commander", game.client.Username);
			Assert.Equal(2, game.client.outpost.GetBuilding(Building.Type.Headquarters).level);
			Assert.Equal(7, Codex.instance.version);
			Assert.Equal(7, Codex.instance.Get(Unit.Type.LightTier1).speed);

			var again = game.NewClient();
			Assert.True(again.isLoggedIn);
			Assert.Equal(2, again.outpost.GetBuilding(Building.Type.Headquarters).level);
		}
	}

	[Fact]
	public void LoginErrorLeavesTheClientLoggedOut() {
		using (var game = new GameFixture()) {
			game.server.SetReply("guest.login", "{\"error\":{\"code\":7,\"desc\":\"Wrong password\"}}");
			var result = game.Send(new LoginRequest("Commander", "bad"));
			Assert.Equal("bad", game.Last("guest.login").fields["loginPassword"]);
			Assert.Equal("Commander", game.Last("guest.login").fields["loginUsername"]);
			Assert.Equal("Wrong password", result.error.desc);
			Assert.False(game.client.isLoggedIn);
		}
	}
}
