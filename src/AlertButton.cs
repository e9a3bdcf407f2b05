/// <summary>
/// A button of an alert: {"text": "Close"}, and the remote action that pressing it asks for, if
/// any: {"text": "Elite", "action": {"type": "internal", "payload": "elite"}}.
/// </summary>
public class AlertButton : IJSONEntity {
	public string text;
	public RemoteAction action;

	public void PopulateFromJSON(JSONWrapper json) {
		json.Get("text", ref text);
		JSONWrapper read = null;
		if (json.Get("action", ref read)) {
			action = new RemoteAction { type = read.GetString("type", null), payload = read.GetString("payload", null) };
		}
	}
}
