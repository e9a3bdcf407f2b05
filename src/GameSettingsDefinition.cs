/// <summary>
/// The settings' definition: the crash-log address (the server's when empty), free data such as
/// chat colours, the analytics items by event name ({"rawplot": {"Purchase": {...}}}) and the alert
/// groups ({"alerts": [{"name": window name, "alertDefinitions": [...]}]}).
/// </summary>
public class GameSettingsDefinition : IJSONEntity {
	public DefaultedString crashLogURL = new DefaultedString(null);
	public JSONWrapper data = new JSONWrapper();
	JSONWrapper json = new JSONWrapper();

	public void PopulateFromJSON(JSONWrapper json) {
		this.json = json;
		crashLogURL = new DefaultedString(json.GetString("crashLogURL", null));
		json.Get("data", ref data);
	}

	/// <summary>
	/// Fills item with the named event's item (a new one when item is null); false when the
	/// settings have no such event.
	/// </summary>
	public bool GetRawplotItem(ref RawplotItem item, string name) {
		JSONWrapper items = json.Get<JSONWrapper>("rawplot"), found = null;
		if (items == null || !items.Get(name, ref found)) {
			return false;
		}
		if (item == null) {
			item = new RawplotItem();
		}
		item.name = name;
		item.PopulateFromJSON(found);
		return true;
	}

	/// <summary>
	/// A new group read from the settings, so its criteria start fresh; false when there is none of
	/// that name.
	/// </summary>
	public bool GetAlert(ref AlertGroupDefinition group, string name) {
		foreach (JSONWrapper alert in json.GetList<JSONWrapper>("alerts")) {
			if (alert.GetString("name", null) == name) {
				group = new AlertGroupDefinition();
				group.PopulateFromJSON(alert);
				return true;
			}
		}
		return false;
	}
}
