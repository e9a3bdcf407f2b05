// Stand-in for the Unity engine's CrashReport: the crash reports kept on this machine, none unless
// the host adds one (EngineLoop.AddCrashReport).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class CrashReport {
		static readonly List<CrashReport> all = new List<CrashReport>();

		public readonly DateTime time;
		public readonly string text;

		internal CrashReport(string text) {
			time = DateTime.Now;
			this.text = text;
			lock (all) all.Add(this);
		}

		public static CrashReport[] reports {
			get { lock (all) return all.ToArray(); }
		}

		public static void RemoveAll() {
			lock (all) all.Clear();
		}
	}
}
