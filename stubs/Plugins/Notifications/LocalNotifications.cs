// Stand-in for the device's local notifications.
using System;
using System.Collections.Generic;

/// <summary>
/// The device's local notifications. There is no device here: each notification is kept in
/// scheduled and never shown, so OnNotification is never raised.
/// </summary>
public static class LocalNotifications {
	public static event Notifications.NotificationHandler OnNotification;

	public static readonly List<(string id, string body, DateTime when)> scheduled = new List<(string id, string body, DateTime when)>();

	public static void Init() {
	}

	public static void AddNotification(string id, string body, DateTime when) {
		scheduled.Add((id, body, when));
	}

	public static void Remove(string id) {
		scheduled.RemoveAll(n => n.id == id);
	}
}
