using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named set of string values. Each change is written at once to the storage it was opened on,
/// so a store opened later under the same name reads the same values.
/// </summary>
public class FileKeyStore {
	public enum StorageType {
		PlayerPrefs
	}

	private readonly string prefKey;
	private readonly Dictionary<string, string> values = new Dictionary<string, string>();

	private FileKeyStore(string name) {
		prefKey = "FileKeyStore." + name;
		var json = new JSONWrapper(UnityEngine.PlayerPrefs.GetString(prefKey, "{}"));
		if (json.IsValid()) {
			foreach (DictionaryEntry entry in json.data) {
				values[(string)entry.Key] = entry.Value as string;
			}
		}
	}

	public static FileKeyStore Get(string name, StorageType type) {
		return new FileKeyStore(name);
	}

	/// <summary>
	/// Null when the key holds nothing.
	/// </summary>
	public string GetValue(string key) {
		return GetValue(key, null);
	}

	public string GetValue(string key, string defaultValue) {
		string value;
		return values.TryGetValue(key, out value) ? value : defaultValue;
	}

	/// <summary>
	/// A null value removes the key.
	/// </summary>
	public void SetValue(string key, string value) {
		if (value == null) {
			values.Remove(key);
		} else {
			values[key] = value;
		}
		Write();
	}

	public void Save() {
		Write();
		UnityEngine.PlayerPrefs.Save();
	}

	/// <summary>
	/// Removes the stored copy and the values in hand.
	/// </summary>
	public void Delete() {
		values.Clear();
		UnityEngine.PlayerPrefs.DeleteKey(prefKey);
	}

	public void Clear() {
		values.Clear();
	}

	private void Write() {
		var json = new JSONWrapper();
		foreach (var pair in values) {
			json.Put(pair.Key, pair.Value);
		}
		UnityEngine.PlayerPrefs.SetString(prefKey, json.ConvertToJSON());
	}
}
