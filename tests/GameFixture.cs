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
	/// Stands for a window's scene, which this machine has not: the window, with a new part for each
	/// of its InputElement and TextMesh fields, set before it wakes.
	/// </summary>
	public static T LoadScene<T>() where T : Window {
		var scene = new GameObject(typeof(T).Name);
		scene.SetActive(false);
		T window = scene.AddComponent<T>();
		foreach (var field in typeof(T).GetFields()) {
			if (field.FieldType == typeof(InputElement) || field.FieldType == typeof(TextMesh)) {
				var part = new GameObject(field.Name);
				part.transform.parent = scene.transform;
				field.SetValue(window, part.AddComponent(field.FieldType));
			}
		}
		scene.SetActive(true);
		return window;
	}

	public void Dispose() {
		UnityEngine.Object.Destroy(GameObject.Find("ClientManager"));
		server.Dispose();
	}
}
