/// <summary>
/// Shows the alerts of one type; it closes each through Alerts.CloseAlert.
/// </summary>
public interface IAlertHandler {
	void HandleAlert(AlertDefinition definition);
}
