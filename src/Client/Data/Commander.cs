using System.Collections.Generic;
using Client.Data.CodexData;
using UnityEngine;

namespace Client.Data {
	/// <summary>
	/// A commander of an outpost: {"_id": "0", "exp": 250}. The level follows from exp through the
	/// codex's commanderLevels, the total exp that each level needs (level 1 at the first entry).
	/// </summary>
	public class Commander : IJSONEntity {
		public string _id;
		public int exp;
		/// <summary>
		/// Worked out from the codex of the moment, so a codex read after the commander counts.
		/// </summary>
		public int currentLevel {
			get {
				List<int> levels = Codex.instance.commanderLevels;
				int reached = 0;
				while (reached < levels.Count && levels[reached] <= exp) reached++;
				return reached > 0 ? reached : 1;
			}
		}

		bool isTopLevel {
			get { return currentLevel >= Codex.instance.commanderLevels.Count; }
		}

		public int nextLevel {
			get { return isTopLevel ? currentLevel : currentLevel + 1; }
		}

		/// <summary>
		/// The total exp that nextLevel needs; exp itself at the top level.
		/// </summary>
		public int expAtNextLevel {
			get { return isTopLevel ? exp : Codex.instance.commanderLevels[currentLevel]; }
		}

		/// <summary>
		/// How far exp has gone from the current level's need to the next one's, 0..1; 1 at the
		/// top level. E.g. commanderLevels [0, 100, 300] and exp 150: level 2, next 3 at 300,
		/// progress 0.25. An empty table gives level 1 and nothing to reach.
		/// </summary>
		public float progress {
			get {
				if (isTopLevel) return 1f;
				int from = Codex.instance.commanderLevels[currentLevel - 1];
				return expAtNextLevel > from ? Mathf.Clamp01((float)(exp - from) / (expAtNextLevel - from)) : 0f;
			}
		}

		public Commander() {
		}

		public Commander(string id, int exp) {
			_id = id;
			this.exp = exp;
		}

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("_id", ref _id);
			exp = json.GetInt("exp", exp);
		}

		public override string ToString() {
			return string.Format("[Commander {0} exp:{1} level:{2}]", _id, exp, currentLevel);
		}
	}
}
