using UnityEngine;

namespace Client.Data {
	/// <summary>
	/// Progress of one mission, keyed by its type ("kill", "win", "build"...) in the outpost's
	/// "missions": {"current": 3, "target": 10, "level": 1, "mod": "ArmsFactory"}. mod names the
	/// building of a build mission.
	/// </summary>
	public class Mission : IJSONEntity {
		public int current;
		public int target;
		public int level;
		public string mod = string.Empty;

		/// <summary>
		/// current / target, 0..1; 0 without a target.
		/// </summary>
		public float completion { get { return target > 0 ? Mathf.Clamp01((float)current / target) : 0f; } }

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("current", ref current);
			json.Get("target", ref target);
			json.Get("level", ref level);
			json.Get("mod", ref mod);
		}
	}
}
