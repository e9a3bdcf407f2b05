using UnityEngine;

/// <summary>
/// Analytics. There is no analytics server here, so each tracked event is written to the log.
/// </summary>
public static class Rawplot {
	public static void Init() {
		Debug.Log("Rawplot: no analytics server, events go to the log");
	}

	public static void Track(RawplotItem item) {
		Debug.Log("Rawplot: " + item.intParamOne + ", " + item.stringParamTwo);
	}

	/// <summary>
	/// The events by name come with the game settings, which are not here yet, so only the name is
	/// logged.
	/// </summary>
	public static void FindAndTrack(string name) {
		Debug.Log("Rawplot: " + name);
	}
}
