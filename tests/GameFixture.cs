using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Client;
using DravaRel;
using GameServer;
using UnityEngine;
using Windows;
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
	/// Stands for the scene of a window (or of a part of one), which this machine has not: T, with a
	/// new part for each of its empty fields that holds a GameObject, a transform or a component
	/// other than a window (two levels deep, and at any depth for the types in Parts or in parts;
	/// arrays of them empty), then setup, all before it wakes. A SubWindow part starts hidden, as a
	/// view does until it is shown.
	/// </summary>
	public static T LoadScene<T>(params Type[] parts) where T : Component {
		return LoadScene<T>(null, parts);
	}

	public static T LoadScene<T>(Action<T> setup, params Type[] parts) where T : Component {
		var scene = new GameObject(typeof(T).Name);
		scenes.Add(scene);
		scene.SetActive(false);
		T root = scene.AddComponent<T>();
		Fill(root, 2, parts);
		if (setup != null) {
			setup(root);
		}
		scene.SetActive(true);
		return root;
	}

	/// <summary>
	/// The scenes loaded since the last fixture went; it unloads them, as the next scene would.
	/// </summary>
	static readonly List<GameObject> scenes = new List<GameObject>();

	static readonly Type[] Parts = { typeof(InputElement), typeof(TextMesh), typeof(GeekSprite),
		typeof(MainNavTab), typeof(BattlePackSprite), typeof(IventoryItemSprite), typeof(UI.CountDownText) };

	static void Fill(Component owner, int depth, Type[] parts) {
		foreach (var field in owner.GetType().GetFields()) {
			Type type = field.FieldType;
			if (field.IsStatic || field.IsInitOnly || field.GetValue(owner) is object) continue;
			if (type.IsArray && typeof(Component).IsAssignableFrom(type.GetElementType())) {
				field.SetValue(owner, Array.CreateInstance(type.GetElementType(), 0));
				continue;
			}
			bool listed = Parts.Contains(type) || parts.Contains(type);
			if (type != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
				&& !typeof(Window).IsAssignableFrom(type) && (depth > 0 || listed))) continue;
			var part = new GameObject(field.Name);
			part.transform.parent = owner.transform;
			if (type == typeof(GameObject) || type == typeof(Transform)) {
				field.SetValue(owner, type == typeof(GameObject) ? part : (object)part.transform);
				continue;
			}
			part.SetActive(!typeof(SubWindow).IsAssignableFrom(type));
			var component = part.AddComponent(type);
			if (component is GeekSprite) {
				((GeekSprite)component).sprite = new GeekSpriteReference("", "");
			}
			field.SetValue(owner, component);
			Fill(component, depth - 1, parts);
		}
	}

	/// <summary>
	/// Stands for the main scene's GameWindow, its outpost view loaded, as the manager holds it
	/// once it started.
	/// </summary>
	public static GameWindow MainScene() {
		var scene = new GameObject("GameWindow");
		scene.SetActive(false);
		var main = scene.AddComponent<GameWindow>();
		main.outpostWindow = scene.AddComponent<OutpostWindow>();
		WindowManager.defaultManager.openWindow(main);
		typeof(Window).GetProperty("myManager").SetValue(main, WindowManager.defaultManager);
		return main;
	}

	/// <summary>
	/// Stands for a window's camera, through which the device's pointers reach the elements under
	/// them: orthographic, at z = -10 looking along z, 5 units from the middle of the screen to its
	/// top, so 64 pixels make a unit; with a global input handler, and the dispatcher that InitWindow
	/// starts.
	/// </summary>
	public static Camera InputCamera() {
		LoadScene<OrderedCameraDispatcher>();
		return LoadScene<Camera>(camera => {
			camera.orthographic = true;
			camera.transform.position = new Vector3(0, 0, -10);
			camera.gameObject.AddComponent<GlobalCameraInputHandler>();
		});
	}

	/// <summary>
	/// The mouse where the user puts it, its button pressed or not, for the next frame, which runs.
	/// </summary>
	public static void Mouse(Vector3 position, bool pressed) {
		Input.SetMouse(position, pressed);
		EngineLoop.RunFrame();
	}

	/// <summary>
	/// A finger going down on the button and up where it went down.
	/// </summary>
	public static void Tap(InputElement button) {
		var finger = new MouseInput(0, null);
		button.OnNewInput(finger);
		button.OnInputUp(finger);
	}

	public void Dispose() {
		scenes.ForEach(UnityEngine.Object.Destroy);
		scenes.Clear();
		WindowManager.defaultManager.windows.RemoveAll(w => w == null);
		UnityEngine.Object.Destroy(GameObject.Find("ClientManager"));
		server.Dispose();
	}
}
