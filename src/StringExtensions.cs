using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Formatting of numbers and text for display.
/// </summary>
public static class StringExtensions {
	/// <summary>
	/// 1234567 gives "1,234,567".
	/// </summary>
	public static string ThousandSeperate(this int value) {
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The fraction is dropped, as an amount is not had until it is whole: 1234.9 gives "1,234".
	/// </summary>
	public static string ThousandSeperate(this float value) {
		return Mathf.FloorToInt(value).ThousandSeperate();
	}

	/// <summary>
	/// "7" padded to 2 gives "07"; a longer text stays as it is.
	/// </summary>
	public static string ZeroPadLeft(this string s, int width) {
		return s.PadLeft(width, '0');
	}

	/// <summary>
	/// Breaks the text into lines of at most lineLength characters, at spaces; a word longer than
	/// a line gets a line of its own. Line breaks already in the text stay.
	/// </summary>
	public static string Wrap(this string s, int lineLength) {
		if (string.IsNullOrEmpty(s)) {
			return s;
		}
		var result = new StringBuilder();
		foreach (var paragraph in s.Split('\n')) {
			if (result.Length > 0) {
				result.Append('\n');
			}
			int lineStart = result.Length;
			foreach (var word in paragraph.Split(' ')) {
				if (word.Length == 0) {
					continue;
				}
				if (result.Length > lineStart) {
					if (result.Length - lineStart + 1 + word.Length > lineLength) {
						result.Append('\n');
						lineStart = result.Length;
					} else {
						result.Append(' ');
					}
				}
				result.Append(word);
			}
		}
		return result.ToString();
	}

	/// <summary>
	/// "tiny_gold" gives "Tiny Gold".
	/// </summary>
	public static string Wordify(this string s) {
		var words = s.Split(new[] { '_', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < words.Length; i++) {
			words[i] = char.ToUpperInvariant(words[i][0]) + words[i].Substring(1);
		}
		return string.Join(" ", words);
	}
}
