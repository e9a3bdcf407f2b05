using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Client;
using DravaRel;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Test helper: the game server stand-in on loopback and a LanmeLinClient for it, set up by
/// ClientManager.Init as InitWindow does, with a window standing for the first scene.
/// </summary>
public class GameFixture : IDisposable {
	public readonly Server server;
	public readonly LanmeLinClient client;
	readonly string url = "http://127.0.0.1:" + LoopbackServer.FreePort() + "/";

	public GameFixture() {
		server = new Server(url, Path.Combine(AppContext.BaseDirectory, "replies"));
		server.Start();
		if (WindowManager.defaultManager == null) {
			new GameObject("Scene").AddComponent<Window>();
		}
		client = NewClient();
		ClientManager.Init(client);
		EngineLoop.RunFrame();
	}

	public LanmeLinClient NewClient() {
		return new LanmeLinClient(url, GameClient<SandLordUser>.ServerMode.Live);
	}

	/// <summary>
	/// Sends through the client and runs frames until the reply has been handled.
	/// </summary>
	public AuthWWW.Result Send<R>(R request) where R : ClientRequest {
		AuthWWW.Result result = null;
		client.Send(request, (R r, AuthWWW.Result res) => result = res);
		Assert.True(EngineLoop.RunUntil(() => result != null, 10));
		EngineLoop.RunFrame();
		return result;
	}

	public RecordedRequest Last(string command) {
		return server.requests.LastOrDefault(r => r.command == command);
	}

	public void Register() {
		Send(new RegisterRequest("Commander", SessionHandler.clientId));
	}

	/// <summary>
	/// Stands for the scene of a window or view, which this machine has not: the component, with a
	/// new part for each of its fields of the types in Parts, and setup's own parts, set before it
	/// wakes.
	/// </summary>
	public static T LoadScene<T>(Action<T> setup = null) where T : MonoBehaviour {
		var scene = new GameObject(typeof(T).Name);
		scene.SetActive(false);
		T window = scene.AddComponent<T>();
		foreach (var field in typeof(T).GetFields()) {
			if (Parts.Contains(field.FieldType)) {
				var part = new GameObject(field.Name);
				part.transform.parent = scene.transform;
				field.SetValue(window, field.FieldType == typeof(GameObject) ? part : part.AddComponent(field.FieldType));
			}
		}
		if (setup != null) {
			setup(window);
		}
		scene.SetActive(true);
		return window;
	}

	static readonly Type[] Parts = { typeof(GameObject), typeof(InputElement), typeof(TextMesh), typeof(GeekSprite),
		typeof(MainNavTab), typeof(BattlePackSprite), typeof(IventoryItemSprite), typeof(UI.CountDownText) };

	/// <summary>
	/// A tap on the button: down and up at one place.
	/// </summary>
	public static void Click(InputElement button) {
		button.OnInputUp(new MouseInput(0, null));
	}

	public void Dispose() {
		UnityEngine.Object.Destroy(GameObject.Find("ClientManager"));
		server.Dispose();
	}
}
