using System.Collections.Generic;

/// <summary>
/// Entries kept in memory, each until its own TTL runs out.
/// </summary>
public class TTLCollection<T> {
	private readonly Dictionary<string, TTLData<T>> entries = new Dictionary<string, TTLData<T>>();
	private readonly bool removeExpired;

	public TTLCollection(bool removeExpired) {
		this.removeExpired = removeExpired;
	}

	/// <summary>
	/// Null when the key is missing or its entry has expired.
	/// </summary>
	public TTLData<T> Get(string key) {
		TTLData<T> entry;
		if (!entries.TryGetValue(key, out entry)) {
			return null;
		}
		if (entry.expired) {
			if (removeExpired) {
				entries.Remove(key);
			}
			return null;
		}
		return entry;
	}

	public void Set(string key, TTLData<T> entry) {
		entries[key] = entry;
	}
}
