using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Server-set alerts: triggering a group counts an impression on each of its alerts, then hands
/// the first alert whose criteria hold (lowest priority value) to the handler of its type.
/// </summary>
public static class Alerts {
	static readonly Dictionary<string, IAlertHandler> handlers = new Dictionary<string, IAlertHandler>(StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// Starts with no handlers.
	/// </summary>
	public static void Init() {
		handlers.Clear();
	}

	public static void AddHandler(string type, IAlertHandler handler) {
		handlers[type] = handler;
	}

	public static void TryTriggerAlert(AlertGroupDefinition group) {
		if (group == null || !group.IsValid()) {
			return;
		}
		group.Call();
		List<AlertDefinition> valid = group.GetValidAlerts();
		if (valid.Count == 0) {
			return;
		}
		IAlertHandler handler;
		if (handlers.TryGetValue(valid[0].type, out handler)) {
			handler.HandleAlert(valid[0]);
		} else {
			Debug.Log("Alerts: no handler for " + valid[0].type);
		}
	}

	/// <summary>
	/// Told by the handler when the alert goes, with the text of the button pressed (empty when
	/// none was); the remote action of the button pressed, if it has one, is handed on.
	/// </summary>
	public static void CloseAlert(AlertDefinition definition, string button) {
		Debug.Log("Alert closed (" + button + "): " + definition.body);
		AlertButton pressed = definition.buttons.Find(b => b.text == button);
		if (pressed != null && pressed.action != null) {
			RemoteActionManager.HandleRemoteAction(pressed.action);
		}
	}
}
