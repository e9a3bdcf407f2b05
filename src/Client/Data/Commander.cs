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
		public int currentLevel { get; private set; }
		public int nextLevel { get; private set; }
		/// <summary>
		/// The total exp that nextLevel needs; exp itself at the top level.
		/// </summary>
		public int expAtNextLevel { get; private set; }
		/// <summary>
		/// How far exp has gone from the current level's need to the next one's, 0..1; 1 at the
		/// top level.
		/// </summary>
		public float progress { get; private set; }

		public Commander() {
			SetExp(0);
		}

		public Commander(string id, int exp) {
			_id = id;
			SetExp(exp);
		}

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("_id", ref _id);
			SetExp(json.GetInt("exp", exp));
		}

		/// <summary>
		/// E.g. commanderLevels [0, 100, 300] and exp 150: level 2, next 3 at 300, progress 0.25.
		/// An empty table gives level 1 and nothing to reach.
		/// </summary>
		void SetExp(int exp) {
			this.exp = exp;
			List<int> levels = Codex.instance.commanderLevels;
			int reached = 0;
			while (reached < levels.Count && levels[reached] <= exp) reached++;
			currentLevel = reached > 0 ? reached : 1;
			if (currentLevel < levels.Count) {
				int from = levels[currentLevel - 1];
				nextLevel = currentLevel + 1;
				expAtNextLevel = levels[currentLevel];
				progress = expAtNextLevel > from ? Mathf.Clamp01((float)(exp - from) / (expAtNextLevel - from)) : 0f;
			} else {
				nextLevel = currentLevel;
				expAtNextLevel = exp;
				progress = 1f;
			}
		}

		public override string ToString() {
			return string.Format("[Commander {0} exp:{1} level:{2}]", _id, exp, currentLevel);
		}
	}
}
