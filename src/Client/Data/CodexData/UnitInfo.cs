using System.Collections.Generic;

namespace Client.Data.CodexData {
	/// <summary>
	/// A unit type: {"type": "LightTier1", "name": "...", "description": "...", "attack": 10,
	/// "defense": 8, "speed": 5, "oilCost": 1, "buildSpeed": 30, "cost": {"metal": 50, "power": 20},
	/// "requirements": [...]}. buildSpeed is the seconds one unit takes to build.
	/// </summary>
	public class UnitInfo : IJSONEntity {
		public Unit.Type type;
		public string name = string.Empty;
		public string description = string.Empty;
		public int attack;
		public int defense;
		public int speed;
		public int oilCost;
		public float buildSpeed;
		public OutpostResourceCollection cost = new OutpostResourceCollection();
		public List<Requirement> requirements = new List<Requirement>();

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("type", ref type);
			json.Get("name", ref name);
			json.Get("description", ref description);
			json.Get("attack", ref attack);
			json.Get("defense", ref defense);
			json.Get("speed", ref speed);
			json.Get("oilCost", ref oilCost);
			json.Get("buildSpeed", ref buildSpeed);
			json.Get("cost", ref cost);
			requirements = json.GetList<Requirement>("requirements");
		}

		/// <summary>
		/// The codex's units in Unit.Type order (LightTier1 first), as the build scroller pages them.
		/// </summary>
		public static List<UnitInfo> GetList() {
			return new List<UnitInfo>(Codex.instance.units);
		}

		/// <summary>
		/// The highest stat among the codex's units, at least 1, so a stat bar is value / max.
		/// </summary>
		public static int MaxAttack { get { return Max(u => u.attack); } }
		public static int MaxDefense { get { return Max(u => u.defense); } }
		public static int MaxSpeed { get { return Max(u => u.speed); } }

		static int Max(System.Func<UnitInfo, int> stat) {
			int max = 1;
			foreach (UnitInfo unit in Codex.instance.units) if (stat(unit) > max) max = stat(unit);
			return max;
		}
	}
}
