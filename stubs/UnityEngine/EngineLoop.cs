// The host's side of the engine stand-in (not part of Unity's API): runs the frame loop that the engine
// would run, for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine {
	/// <summary>
	/// One frame starts the behaviours added since the last one, updates them, advances their
	/// coroutines and advances Time.
	/// </summary>
	public static class EngineLoop {
		internal static readonly Stopwatch clock = Stopwatch.StartNew();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly HashSet<Behaviour> known = new HashSet<Behaviour>();
		static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static double lastFrame;

		/// <summary>
		/// Set by Application.Quit; RunUntil stops there.
		/// </summary>
		public static bool quit { get; internal set; }

		internal static void Register(Behaviour b) {
			if (known.Add(b)) behaviours.Add(b);
		}

		/// <summary>
		/// One frame whose length is the real time since the last frame.
		/// </summary>
		public static void RunFrame() {
			double now = clock.Elapsed.TotalSeconds;
			RunFrame((float)Math.Min(now - lastFrame, 0.25));
		}

		public static void RunFrame(float deltaTime) {
			lastFrame = clock.Elapsed.TotalSeconds;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			foreach (var b in behaviours.ToArray()) {
				if (b.running && started.Add(b)) Messages.Send(b, "Start");
			}
			foreach (var b in behaviours.ToArray()) {
				if (b.running) Messages.Send(b, "Update");
			}
			Resume(false);
			foreach (var b in behaviours.ToArray()) {
				if (b.running) Messages.Send(b, "LateUpdate");
			}
			Resume(true);
			behaviours.RemoveAll(b => {
				if (!b.destroyed) return false;
				known.Remove(b);
				started.Remove(b);
				return true;
			});
		}

		/// <summary>
		/// Runs frames until the condition holds (true), or until the seconds have passed or the game quit (false).
		/// </summary>
		public static bool RunUntil(Func<bool> condition, float seconds) {
			double end = clock.Elapsed.TotalSeconds + seconds;
			while (!condition()) {
				if (quit || clock.Elapsed.TotalSeconds > end) return false;
				Thread.Sleep(5);
				RunFrame();
			}
			return true;
		}

		/// <summary>
		/// Leaves a crash report, as a crash of an earlier run would, for CrashReport.reports.
		/// </summary>
		public static void AddCrashReport(string text) {
			new CrashReport(text);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Resume(bool endOfFrame) {
			foreach (var c in coroutines.ToArray()) {
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if ((c.waitingFor is WaitForEndOfFrame) != endOfFrame) continue;
				var wait = c.waitingFor as YieldInstruction;
				if (wait != null && wait.keepWaiting) continue;
				if (c.lastStep == Time.frameCount && !endOfFrame) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Step(Coroutine c) {
			c.lastStep = Time.frameCount;
			while (c.stack.Count > 0) {
				var e = c.stack.Peek();
				bool moved;
				try {
					moved = e.MoveNext();
				} catch (Exception ex) {
					Debug.LogException(ex);
					break;
				}
				if (!moved) {
					c.stack.Pop();
					continue;
				}
				if (e.Current is IEnumerator) {
					c.stack.Push((IEnumerator)e.Current);
					continue;
				}
				c.waitingFor = e.Current;
				return;
			}
			c.done = true;
		}
	}
}
