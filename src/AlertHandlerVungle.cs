/*
 * Closes the alert with an empty string result, then raises a remote action carrying the alert's
 * type.
 */
using UnityEngine;

public class AlertHandlerVungle : IAlertHandler
{
	public AlertHandlerVungle ()
	{
	}
	
	public void HandleAlert (AlertDefinition definition)
	{
		Alerts.CloseAlert(definition, string.Empty);
		
		RemoteActionManager.HandleRemoteAction(new RemoteAction() { type = definition.type });
	}
}
