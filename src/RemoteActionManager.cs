using System;

/// <summary>
/// Hands each remote action to the handlers that listen for them; each handler picks the types it
/// knows.
/// </summary>
public static class RemoteActionManager {
	public static event Action<RemoteAction> onRemoteAction;

	public static void HandleRemoteAction(RemoteAction action) {
		if (onRemoteAction != null) {
			onRemoteAction(action);
		}
	}
}
