// Stand-in for the device's push notifications.
using System;

/// <summary>
/// The device's push notifications. There is no device here: no token arrives and no notification
/// comes in, so the events are never raised.
/// </summary>
public class Notifications {
	public delegate void NotificationHandler(string id, string messageBody, JSONWrapper payload);

	public static Notifications instance = new Notifications();

	public static event Action<string> OnNewToken;
	public static event NotificationHandler OnNotification;

	public void Init() {
	}

	/// <summary>
	/// Null: no device, no token.
	/// </summary>
	public static string GetToken() {
		return null;
	}
}
