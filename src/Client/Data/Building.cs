using System;
using System.Collections.Generic;
using Client.Data.CodexData;

namespace Client.Data {
	/// <summary>
	/// One building of an outpost: {"level": 2, "status": {"start": date, "end": date}} under its
	/// type's name, status left out (or null) while no upgrade runs. Its level's definition comes
	/// from the codex.
	/// </summary>
	public class Building : IJSONEntity {
		/// <summary>
		/// Sent to the server and read from it by member name.
		/// </summary>
		public enum Type {
			None,
			Headquarters,
			ArmsFactory,
			OilRefinery,
			SpyCenter,
			MetalMine,
			MetalStorage,
			PowerPlant,
			PowerStorage
		}

		static readonly Level noLevel = new Level();

		public Type type = Type.None;
		public int level;
		/// <summary>
		/// The running upgrade to level + 1, or null.
		/// </summary>
		public TimedStatus status;
		public Outpost outpost;

		/// <summary>
		/// The codex's Level of the current level; an empty Level (no bonus) for a level the codex
		/// lacks, so Outpost.GetBonus can sum over every building before the codex arrives.
		/// </summary>
		public Level levelInfo { get { return Codex.instance.GetLevel(type, level) ?? noLevel; } }

		/// <summary>
		/// The codex's Level of the next level; null past the last one.
		/// </summary>
		public Level nextLevelInfo { get { return Codex.instance.GetLevel(type, level + 1); } }

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("level", ref level);
			status = json.Get<TimedStatus>("status");
		}

		/// <summary>
		/// Ends a finished upgrade by the server's clock: level goes up by one and status clears.
		/// True when that happened.
		/// </summary>
		public bool Update() {
			if (status == null || ClientManager.client.SecondsUntil(status.end) > 0f) return false;
			level++;
			status = null;
			return true;
		}

		/// <summary>
		/// Reads the buildings at key, an object keyed by type name ({"Headquarters": {"level": 3},
		/// ...}), listed in enum order. Types the enum lacks are skipped; empty when the key is
		/// missing.
		/// </summary>
		public static List<Building> ParseListFromJSON(string key, JSONWrapper json) {
			List<Building> list = new List<Building>();
			JSONWrapper byType = null;
			if (!json.Get(key, ref byType)) {
				return list;
			}
			foreach (Type t in Enum.GetValues(typeof(Type))) {
				Building building = null;
				if (t == Type.None || !byType.Get(t.ToString(), ref building)) continue;
				building.type = t;
				list.Add(building);
			}
			return list;
		}

		public override string ToString() {
			return string.Format("[Building {0} level:{1} status:{2}]", type, level, status);
		}
	}
}
