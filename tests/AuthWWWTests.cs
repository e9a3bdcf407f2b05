/*
 * These tests run AuthWWW against a loopback HTTP server whose reply body and status each test
 * sets. Post sends one command and runs the engine loop until the callback hands over a result, so
 * each case reads one result's error or JSON.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class AuthWWWTests {
	static AuthWWW.Result Post(string url, string signatureKey = null) {
		AuthWWW.Result result = null;
		var www = new AuthWWW(url, "userKey", signatureKey);
		www.form.Add("cmd", "game.outpost");
		www.Send(r => result = r);
		Assert.True(EngineLoop.RunUntil(() => result != null, 10));
		return result;
	}

	[Fact]
	public void RepliesBecomeResults() {
		using (var server = new LoopbackServer()) {
			server.body = "{\"outpost\":{\"name\":\"A\"}}";
			var ok = Post(server.url);
			Assert.Null(ok.error);
			// The form carries the command, then the user key.
			Assert.Equal("cmd=game.outpost&key=userKey", server.lastForm);

			server.body = "{\"error\":{\"code\":12,\"desc\":\"Name taken\"}}";
			Assert.Equal("Name taken", Post(server.url).error.desc);

			server.status = 404;
			// A 404 status, and below it a body that is not JSON, both come back as error code
			// 500.
			Assert.Equal(500, Post(server.url).error.code);

			server.status = 200;
			server.body = "<html>";
			Assert.Equal(500, Post(server.url).error.code);
		}
		// With the server disposed, a port from FreePort gets code 900, kept apart from the 500 of
		// a bad reply.
		Assert.Equal(900, Post("http://127.0.0.1:" + LoopbackServer.FreePort() + "/").error.code);
	}

	[Fact]
	public void ASecondSendGetsItsOwnReply() {
		using (var server = new LoopbackServer()) {
			AuthWWW.Result result = null;
			var www = new AuthWWW(server.url, "userKey");
			server.body = "{\"reply\":1}";
			www.Send(r => result = r);
			Assert.True(EngineLoop.RunUntil(() => result != null, 10));

			result = null;
			// The same AuthWWW sends again and reports the second body, not the first result.
			server.body = "{\"reply\":2}";
			www.Send(r => result = r);
			Assert.True(EngineLoop.RunUntil(() => result != null, 10));
			Assert.Equal(2, result.json.GetInt("reply", 0));
		}
	}

	[Fact]
	public void SignedRepliesAreChecked() {
		using (var server = new LoopbackServer()) {
			string data = "{\"valid\":true}";
			string signature;
			using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes("secret"))) {
				// The signature is the lowercase hex HMAC-SHA256 of the data string under the key
				// "secret"; the reply carries that data as a JSON string beside it.
				signature = Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(data))).ToLowerInvariant();
			}
			server.body = "{\"data\":\"{\\\"valid\\\":true}\",\"signature\":\"" + signature + "\"}";
			var signed = Post(server.url, "secret");
			Assert.Null(signed.error);
			Assert.True(signed.json.GetBool("valid", false));

			// The same reply checked under another key fails with code 500.
			Assert.Equal(500, Post(server.url, "other").error.code);
		}
	}
}
