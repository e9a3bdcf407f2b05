using System.Collections.Generic;

/// <summary>
/// One alert: {"type": the handler ("internal" is the game's alert window), "body": text with
/// ReflectiveStrings placeholders, "buttons": [...], "priority": lowest first, "criteria": [...]}.
/// </summary>
public class AlertDefinition : IJSONEntity {
	public string type = "internal";
	public List<AlertButton> buttons = new List<AlertButton>();
	public int priority;
	public ICriteria criteria = new Criteria();
	string text;

	/// <summary>
	/// The text with its placeholders' values of the moment.
	/// </summary>
	public string body {
		get { return ReflectiveStrings.Replace(text); }
		set { text = value; }
	}

	public void PopulateFromJSON(JSONWrapper json) {
		json.Get("type", ref type);
		json.Get("body", ref text);
		json.Get("buttons", ref buttons);
		json.Get("priority", ref priority);
		criteria.PopulateFromJSON(json);
	}
}
