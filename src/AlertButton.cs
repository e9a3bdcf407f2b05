/// <summary>
/// A button of an alert: {"text": "Close"}, and the remote action that pressing it asks for, if
/// any: {"text": "Elite", "action": {"type": "internal", "payload": "elite"}}.
/// </summary>
public class AlertButton : IJSONEntity {
	public string text;
	public RemoteAction action;

	public void PopulateFromJSON(JSONWrapper json) {
		json.Get("text", ref text);
		JSONWrapper actionJson = null;
		if (json.Get("action", ref actionJson)) {
			action = new RemoteAction { type = actionJson.GetString("type", null), payload = actionJson.GetString("payload", null) };
		}
	}
}
