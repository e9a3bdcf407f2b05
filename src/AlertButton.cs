/// <summary>
/// A button of an alert: {"text": "Close"}.
/// </summary>
public class AlertButton : IJSONEntity {
	public string text;

	public void PopulateFromJSON(JSONWrapper json) {
		json.Get("text", ref text);
	}
}
