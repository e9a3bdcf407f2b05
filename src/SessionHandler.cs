using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// This device's id and the play session. A session starts with the app and again when the app
/// comes back after being away: the engine runs no frames while the app is in the background, so
/// a gap of over AwaySeconds between two frames starts a new session and raises onNewSession.
/// </summary>
public static class SessionHandler {
	const string ClientIdKey = "SessionHandler.clientId";
	const float AwaySeconds = 60f;

	static float sessionStart;
	static float lastFrame;

	public static event Action onNewSession;

	/// <summary>
	/// Made once on this device and kept in PlayerPrefs.
	/// </summary>
	public static string clientId {
		get {
			string id = PlayerPrefs.GetString(ClientIdKey, null);
			if (string.IsNullOrEmpty(id)) {
				id = Guid.NewGuid().ToString();
				PlayerPrefs.SetString(ClientIdKey, id);
				PlayerPrefs.Save();
			}
			return id;
		}
	}

	/// <summary>
	/// Seconds since the session started.
	/// </summary>
	public static float sessionAge {
		get { return Time.realtimeSinceStartup - sessionStart; }
	}

	static SessionHandler() {
		lastFrame = Time.realtimeSinceStartup;
		new GameObject("SessionHandler").AddComponent<StaticScript>().StartCoroutine(WatchFrames());
	}

	static IEnumerator WatchFrames() {
		while (true) {
			float now = Time.realtimeSinceStartup;
			if (now - lastFrame > AwaySeconds) {
				sessionStart = now;
				if (onNewSession != null) {
					onNewSession();
				}
			}
			lastFrame = now;
			yield return null;
		}
	}
}
