using System;
using System.Collections.Generic;

/// <summary>
/// Placeholders such as "[[username]]" and how to work each out; a text gets the values of the
/// moment it is used.
/// </summary>
public static class ReflectiveStrings {
	static readonly Dictionary<string, Func<string>> values = new Dictionary<string, Func<string>>();

	public static void Add(string placeholder, Func<string> value) {
		values[placeholder] = value;
	}

	public static string Replace(string text) {
		if (string.IsNullOrEmpty(text)) {
			return text;
		}
		foreach (var pair in values) {
			if (text.Contains(pair.Key)) {
				text = text.Replace(pair.Key, pair.Value());
			}
		}
		return text;
	}
}
