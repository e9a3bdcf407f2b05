// Stand-in for the Unity engine's PlayerPrefs: kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine {
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue) {
			object v;
			return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static string GetString(string key, string defaultValue) {
			object v;
			return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		/// <summary>
		/// Writes nothing, so values last only for the run, whereas Unity saves them to disk.
		/// </summary>
		public static void Save() { }
	}
}
