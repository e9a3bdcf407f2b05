// Stand-in for the Unity engine's SystemInfo: reports this machine.
using System;

namespace UnityEngine {
	public static class SystemInfo {
		/// <summary>
		/// Megabytes.
		/// </summary>
		public static int systemMemorySize {
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}
	}
}
