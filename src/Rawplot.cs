using UnityEngine;

/// <summary>
/// Analytics. There is no analytics server here, so each tracked event is written to the log.
/// </summary>
public static class Rawplot {
	public static void Init() {
		Debug.Log("Rawplot: no analytics server, events go to the log");
	}

	public static void Track(RawplotItem item) {
		Debug.Log("Rawplot: " + item.name + " " + item.intParamOne + ", " + item.stringParamTwo);
	}

	/// <summary>
	/// Tracks the settings' item of that name; an event the settings do not name is not tracked.
	/// </summary>
	public static void FindAndTrack(string name) {
		RawplotItem item = null;
		if (GameSettings.instance.definition.GetRawplotItem(ref item, name)) {
			Track(item);
		}
	}
}
