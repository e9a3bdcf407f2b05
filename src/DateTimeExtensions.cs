/*
 * Formats durations as HH:MM:SS countdowns, folding whole days into the hour count.
 */
using System;
using UnityEngine;
using Client.Data.CodexData;

public static class DateTimeExtensions {
    /// <summary>
    /// The float is taken as a number of seconds.
    /// </summary>
    public static string NiceFormatCountdown (this float duration) {
        return NiceFormat (TimeSpan.FromSeconds (duration));
    }
    public static string NiceFormat (this TimeSpan t) {
		// Days are moved into hours; for example, 1 day, 2 h, 3 min and 4 s gives "26:03:04".
		if (t.Days > 0) {
			return string.Format ("{0:D2}:{1:D2}:{2:D2}",
				 (t.Days * 24) + t.Hours, t.Minutes, t.Seconds);
		}
		return string.Format ("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
    }
}
