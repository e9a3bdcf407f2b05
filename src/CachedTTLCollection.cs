/// <summary>
/// Entries kept in a FileKeyStore of the collection's name, each for ttl seconds after it was set.
/// </summary>
public class CachedTTLCollection<T> where T : class, IJSONEntity, IJSONEncodable, new() {
	public readonly FileKeyStore keyStore;
	private readonly int ttl;

	public CachedTTLCollection(string name, int ttl) {
		this.ttl = ttl;
		keyStore = FileKeyStore.Get(name, FileKeyStore.StorageType.PlayerPrefs);
	}

	/// <summary>
	/// Null when the key is missing or its entry has expired.
	/// </summary>
	public T Get(string key) {
		var text = keyStore.GetValue(key);
		if (text == null) {
			return null;
		}
		var json = new JSONWrapper(text);
		if (json.GetInt("expires", 0) < MongoDate.NowUTC.sec) {
			Remove(key);
			return null;
		}
		return json.Get<T>("data");
	}

	public void Set(string key, T value) {
		var json = new JSONWrapper();
		json.Put("expires", MongoDate.NowUTC.sec + ttl);
		json.Put("data", value);
		keyStore.SetValue(key, json.ConvertToJSON());
	}

	public void Remove(string key) {
		keyStore.SetValue(key, null);
	}
}
