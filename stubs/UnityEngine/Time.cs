// Stand-in for the Unity engine's Time: advanced by EngineLoop at each frame.
namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }

		public static float realtimeSinceStartup {
			get { return (float)EngineLoop.clock.Elapsed.TotalSeconds; }
		}
	}
}
