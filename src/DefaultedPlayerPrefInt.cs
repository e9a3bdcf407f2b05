using UnityEngine;

/// <summary>
/// An int kept in PlayerPrefs under its key, read as the default until it is set.
/// </summary>
public class DefaultedPlayerPrefInt {
	private readonly string key;
	private readonly int defaultValue;

	public DefaultedPlayerPrefInt(string key, int defaultValue) {
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public int current {
		get { return PlayerPrefs.GetInt(key, defaultValue); }
		set { PlayerPrefs.SetInt(key, value); }
	}
}
