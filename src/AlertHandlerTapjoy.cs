/// <summary>
/// Hands a "tapjoy" alert on as a remote action of its type (the Tapjoy offers), as
/// AlertHandlerVungle does for Vungle.
/// </summary>
public class AlertHandlerTapjoy : IAlertHandler {
	public void HandleAlert(AlertDefinition definition) {
		Alerts.CloseAlert(definition, string.Empty);
		RemoteActionManager.HandleRemoteAction(new RemoteAction() { type = definition.type });
	}
}
