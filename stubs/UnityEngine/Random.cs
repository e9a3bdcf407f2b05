// Stand-in for the Unity engine's Random: one shared generator.
namespace UnityEngine {
	public static class Random {
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// A number from 0 to 1, both included.
		/// </summary>
		public static float value { get { return (float)(generator.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)); } }

		/// <summary>
		/// A number from min to max, both included.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		/// <summary>
		/// A point inside the sphere of radius 1.
		/// </summary>
		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					var p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1) return p;
				}
			}
		}
	}
}
