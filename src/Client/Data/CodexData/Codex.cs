using System;
using System.Collections.Generic;

namespace Client.Data.CodexData {
	/// <summary>
	/// The game's definitions, sent by the server as the "codex" object of a reply. Keys:
	/// numbers "version", "announcementVersion", "storageBaseMetal", "storageBasePower",
	/// "defaultMetalProduction", "defaultPowerProduction", "defaultOilProduction" (per second
	/// for metal and power), "premiumResourceBonus" (added to the production multiplier),
	/// "premiumSpeedBonus" (durations are multiplied by it), "protectionPeriod", "shieldCooldown",
	/// "allianceVictoryTime" (seconds), "goldValueMetal", "goldValuePower" (metal or power per
	/// gold), "defaultTradeValue", "defaultMetalPowerValue", "defaultMetalGoldValue",
	/// "defaultPowerMetalValue", "defaultPowerGoldValue", "speedUpGoldPerHour", "speedUpExponent";
	/// tables "units" [UnitInfo], "items" [ItemInfo], "commanders" [CommanderInfo], "buildings"
	/// {Building.Type name: [Level 1, Level 2, ...]}, "shields" [Shield], "purchases"
	/// [PurchaseInfo], "missionRewards" [{"level", "battlePack", "count"}], "aiNames" [string],
	/// "commanderLevels" [the exp that each commander level starts at].
	/// A fill keeps the earlier value of a missing key; before the first fill everything is zero or
	/// empty except the divisors and multipliers (gold values, victory time, speed bonus and
	/// exponent), which are 1.
	/// </summary>
	public class Codex : IJSONEntity {
		public static readonly Codex instance = new Codex();

		/// <summary>
		/// Raised after each PopulateFromJSON.
		/// </summary>
		public static event Action OnUpdate;

		public int version;
		public int announcementVersion;
		public int storageBaseMetal;
		public int storageBasePower;
		public float defaultMetalProduction;
		public float defaultPowerProduction;
		public int defaultOilProduction;
		public float premiumResourceBonus;
		public float premiumSpeedBonus = 1f;
		public int protectionPeriod;
		public int shieldCooldown;
		public int allianceVictoryTime = 1;
		public float goldValueMetal = 1f;
		public float goldValuePower = 1f;
		public float defaultTradeValue;
		public float defaultMetalPowerValue;
		public float defaultMetalGoldValue;
		public float defaultPowerMetalValue;
		public float defaultPowerGoldValue;
		public float speedUpGoldPerHour;
		public float speedUpExponent = 1f;
		public List<string> aiNames = new List<string>();
		public List<int> commanderLevels = new List<int>();

		internal List<UnitInfo> units = new List<UnitInfo>();
		List<ItemInfo> items = new List<ItemInfo>();
		List<CommanderInfo> commanders = new List<CommanderInfo>();
		Dictionary<Building.Type, List<Level>> buildings = new Dictionary<Building.Type, List<Level>>();
		List<Shield> shields = new List<Shield>();
		List<PurchaseInfo> purchases = new List<PurchaseInfo>();
		List<JSONWrapper> missionRewards = new List<JSONWrapper>();

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("version", ref version);
			json.Get("announcementVersion", ref announcementVersion);
			json.Get("storageBaseMetal", ref storageBaseMetal);
			json.Get("storageBasePower", ref storageBasePower);
			json.Get("defaultMetalProduction", ref defaultMetalProduction);
			json.Get("defaultPowerProduction", ref defaultPowerProduction);
			json.Get("defaultOilProduction", ref defaultOilProduction);
			json.Get("premiumResourceBonus", ref premiumResourceBonus);
			json.Get("premiumSpeedBonus", ref premiumSpeedBonus);
			json.Get("protectionPeriod", ref protectionPeriod);
			json.Get("shieldCooldown", ref shieldCooldown);
			json.Get("allianceVictoryTime", ref allianceVictoryTime);
			json.Get("goldValueMetal", ref goldValueMetal);
			json.Get("goldValuePower", ref goldValuePower);
			json.Get("defaultTradeValue", ref defaultTradeValue);
			json.Get("defaultMetalPowerValue", ref defaultMetalPowerValue);
			json.Get("defaultMetalGoldValue", ref defaultMetalGoldValue);
			json.Get("defaultPowerMetalValue", ref defaultPowerMetalValue);
			json.Get("defaultPowerGoldValue", ref defaultPowerGoldValue);
			json.Get("speedUpGoldPerHour", ref speedUpGoldPerHour);
			json.Get("speedUpExponent", ref speedUpExponent);
			Table(json, "aiNames", ref aiNames);
			Table(json, "commanderLevels", ref commanderLevels);
			if (Table(json, "units", ref units)) {
				units.RemoveAll(u => u.type == Unit.Type.None);
				units.Sort((a, b) => a.type.CompareTo(b.type));
			}
			Table(json, "items", ref items);
			Table(json, "commanders", ref commanders);
			Table(json, "shields", ref shields);
			Table(json, "purchases", ref purchases);
			Table(json, "missionRewards", ref missionRewards);

			JSONWrapper levels = null;
			if (json.Get("buildings", ref levels)) {
				buildings.Clear();
				foreach (string key in levels.data.Keys) {
					Building.Type type;
					if (Enum.TryParse(key, true, out type)) buildings[type] = levels.GetList<Level>(key);
				}
			}

			if (OnUpdate != null) OnUpdate();
		}

		/// <summary>
		/// Replaces table with the array at key when the key holds one.
		/// </summary>
		static bool Table<T>(JSONWrapper json, string key, ref List<T> table) {
			List<T> read = null;
			if (!json.Get(key, ref read)) return false;
			table = read;
			return true;
		}

		public UnitInfo Get(Unit.Type t) {
			return units.Find(u => u.type == t);
		}

		public Shield Get(Shield.Type t) {
			return shields.Find(s => s.type == t);
		}

		public PurchaseInfo Get(PurchaseInfo.Type t) {
			return purchases.Find(p => p.type == t);
		}

		public ItemInfo GetItemInfo(string id) {
			return items.Find(i => i.id == id);
		}

		public CommanderInfo GetCommanderInfo(string id) {
			return commanders.Find(c => c._id == id);
		}

		public List<CommanderInfo> GetCommanders() {
			return new List<CommanderInfo>(commanders);
		}

		/// <summary>
		/// A building type's definition at a level: level 1 is the first of its list; level 0 (not
		/// built) gives an empty Level, with no bonus; null past the last level (or for a type the
		/// codex lacks), so nextLevelInfo is null at the top level.
		/// </summary>
		public Level GetLevel(Building.Type type, int level) {
			List<Level> levels;
			if (level <= 0) return new Level();
			return buildings.TryGetValue(type, out levels) && level <= levels.Count ? levels[level - 1] : null;
		}

		/// <summary>
		/// speedUpGoldPerHour × hours ^ speedUpExponent, rounded up; 0 when no time is left. E.g. 1200
		/// an hour with exponent 1: 30 minutes cost 600; with exponent 0.8, 4 hours cost 3638.
		/// </summary>
		public int SpeedUpGold(float seconds) {
			if (seconds <= 0f) return 0;
			return (int)Math.Ceiling(speedUpGoldPerHour * Math.Pow(seconds / 3600.0, speedUpExponent));
		}

		/// <summary>
		/// The pack with the least gold that still covers the gold value of required
		/// (OutpostResourceCollection.GetGoldValue); the biggest pack when none covers it; null
		/// when the codex has no packs.
		/// </summary>
		public PurchaseInfo GetMiniumPurchase(OutpostResourceCollection required) {
			int value = required.GetGoldValue();
			PurchaseInfo best = null, biggest = null;
			foreach (PurchaseInfo p in purchases) {
				if (biggest == null || p.gold > biggest.gold) biggest = p;
				if (p.gold >= value && (best == null || p.gold < best.gold)) best = p;
			}
			return best ?? biggest;
		}

		/// <summary>
		/// The reward of the "missionRewards" entry with the highest "level" not above the mission's
		/// level: "battlePack" (the pack level, 0 = Bronze) and "count". No reward (0, 0) when every
		/// entry is above it.
		/// </summary>
		public void GetRewardForMission(int level, out int battlePack, out int battlePackCount) {
			battlePack = 0;
			battlePackCount = 0;
			int found = int.MinValue;
			foreach (JSONWrapper reward in missionRewards) {
				int from = reward.GetInt("level", 0);
				if (from > level || from < found) continue;
				found = from;
				battlePack = reward.GetInt("battlePack", 0);
				battlePackCount = reward.GetInt("count", 0);
			}
		}
	}
}
