/*
 * Holds a client-side snapshot of one outpost parsed from server JSON and derives live values from
 * it against the server-adjusted clock: projected resources, oil left, build-queue time, premium,
 * protection and shield state. PopulateFromJSON replaces most state and stores the raw JSON, which
 * ConvertToJSON hands back unchanged. Bonuses are summed over each building's level info and feed
 * storage caps, production rates and build durations, so they depend on the buildings loaded by
 * the last populate. Update advances every building, moves a finished build queue into the unit
 * counts and raises the client's outpost update event when anything changed.
 */
using Client;
using Client.Data.CodexData;
using System;

using System.Collections.Generic;
using UnityEngine;

namespace Client.Data
{
    public class Outpost : IJSONEncodable, IJSONEntity
    {
        public enum ShieldState
        {
            NotActive,
            Recharging,
            Active
        }

        /// <summary>
        /// Raw JSON from the last PopulateFromJSON; local edits made by SetShip or Update are not
        /// written back into it, and it is null before the first populate.
        /// </summary>
        private string originalJSON;

        public string _id { get; private set; }
        public int syncId { get; private set; }
        public MongoDate dateAdded { get; private set; }
        public MongoDate lastUpdate { get; private set; }
        public MongoDate queueStart { get; private set; }
        public Ranking rank = new Ranking();
        public MongoDate premium { get; private set; }
        public MongoDate shield { get; private set; }
        public string alliance { get; private set; }

        public List<Building> buildings = new List<Building>();
        public List<Unit> units = new List<Unit>();
        /// <summary>
        /// Items are treated as built back to back from queueStart, so only the summed duration
        /// decides when the whole queue finishes.
        /// </summary>
        public List<BuildQueueItem> queue = new List<BuildQueueItem>();
        /// <summary>
        /// Keyed by mission type; the type "build" gets an extra completion rule in
        /// IsMissionComplete.
        /// </summary>
        public Dictionary<String, Mission> missions = new Dictionary<String, Mission>();
        public Dictionary<string, InboundFleet> inbound = new Dictionary<string, InboundFleet>();
        /// <summary>
        /// Indexed by a commander id parsed as an int; GetCommander hands the value at that index
        /// to the Commander constructor.
        /// </summary>
        public List<int> commanders = new List<int>();

        /// <summary>
        /// Every date starts at the current UTC time so the time-based checks have a value before
        /// the first PopulateFromJSON.
        /// </summary>
        public Outpost()
        {
            dateAdded = MongoDate.NowUTC;
            lastUpdate = MongoDate.NowUTC;
            queueStart = MongoDate.NowUTC;
            premium = MongoDate.NowUTC;
            shield = MongoDate.NowUTC;
        }

        /// <summary>
        /// Stored amounts as of lastUpdate. The resources getter builds a new projected object on
        /// every read, so writing to resources.metal changes nothing here.
        /// </summary>
        private OutpostResourceCollection _resources = new OutpostResourceCollection();
        public OutpostResourceCollection resources
        {
            get { return GetCappedResources(); }
        }

        /// <summary>
        /// Tests only for a leading underscore; IsNPC and IsResource apply the same test. A null
        /// name throws NullReferenceException.
        /// </summary>
        public static bool IsReserved(string name)
        {
            return name.StartsWith("_", StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsNPC(string username)
        {
            return username.StartsWith("_", StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsResource(string username)
        {
            return username.StartsWith("_", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Codex base storage plus the "sbm" bonus from all buildings, truncated: base 1000 and
        /// bonus 250.7 give 1250.
        /// </summary>
        public int maxMetal
        {
            get
            {
                return Codex.instance.storageBaseMetal + (int)GetBonus("sbm");
            }
        }

        /// <summary>
        /// Same as maxMetal but with the codex power base and the "sbg" bonus.
        /// </summary>
        public int maxPower
        {
            get
            {
                return Codex.instance.storageBasePower + (int)GetBonus("sbg");
            }
        }

        /// <summary>
        /// Gold has no storage cap.
        /// </summary>
        public int maxGold { get { return int.MaxValue; } }

        public OutboundFleet outbound { get; private set; }
        public Commander commander { get; private set; }
        public List<InventoryItem> inventory { get; private set; }
        public List<InventoryItem> inventoryEquipped { get; private set; }
        public List<int> battlePacks = new List<int>();

        public int CompletedMissions
        {
            get
            {
                int count = 0;
                foreach (KeyValuePair<string, Mission> pair in this.missions)
                {
                    if (this.IsMissionComplete(pair.Key))
                    {
                        count++;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// A missing type is not complete. Otherwise it is complete once current reaches target,
        /// or, for "build" only, once any building whose type name equals the mission's mod has a
        /// level at or above target, even if current lags behind.
        /// </summary>
        public bool IsMissionComplete(string type)
        {

            if (!this.missions.ContainsKey(type))
            {
                return false;
            }

            if (this.missions[type].current >= this.missions[type].target)
            {
                return true;
            }

            if (type == "build")
            {
                foreach (Building item in this.buildings)
                {
                    if (item.type.ToString() == this.missions[type].mod && item.level >= this.missions[type].target)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
      

        /// <summary>
        /// Sum of the per-level counts: battlePacks [2, 0, 1] gives 3.
        /// </summary>
        public int unopenedBattlePacks
        {
            get
            {
                int count = 0;
                battlePacks.ForEach(delegate(int packCount) { count += packCount; });
                return count;
            }
        }

        /// <summary>
        /// level is an index into battlePacks; any level past the end counts as 0 packs.
        /// </summary>
        public int BattlePackCount(int level)
        {
            return battlePacks.Count > level ? battlePacks[level] : 0;
        }
        /// <summary>
        /// Returns the active commander when the id matches it, otherwise a new Commander built
        /// from the id and commanders[int.Parse(id)], so a non-numeric id throws FormatException.
        /// Needs PopulateFromJSON first, which sets commander to a non-null value.
        /// </summary>
        public Commander GetCommander(string _id)
        {
            return _id != commander._id ? new Commander(_id, commanders[int.Parse(_id)]) : commander;
        }

        public BattleAttributes GetCommanderAttributes(string _id)
        {
 
            return Codex.instance.GetCommanderInfo(_id).GetAtLevel(GetCommander(_id).currentLevel);
        }

        /// <summary>
        /// Starts from the commander's own attributes and adds each equipped item's attributes at
        /// that item's level, skipping items the codex does not know. Needs inventoryEquipped from
        /// PopulateFromJSON.
        /// </summary>
        public BattleAttributes GetCommanderAndItems(string _id)
        {
            BattleAttributes atLevel = GetCommanderAttributes(_id);

            // item skills
            foreach (InventoryItem equippedItem in inventoryEquipped)
            {
                ItemInfo itemInfo = Codex.instance.GetItemInfo(equippedItem.id);
                if (itemInfo == null) continue;
                atLevel += itemInfo.GetAtLevel(equippedItem.level);
            }

            return atLevel;
        }

        /// <summary>
        /// Projects metal and power from the snapshot: stored + rate × seconds since lastUpdate, on
        /// the server's clock.
        /// Example: metal 100, rate 2/s, 30 s, cap 150 gives 160, which is capped to 150.
        /// </summary>
        public OutpostResourceCollection GetCappedResources()
        {
            OutpostResourceCollection projected = new OutpostResourceCollection();
            // SecondsUntil a past time is negative, so negating it gives the seconds elapsed since
            // the server's snapshot.
            float secondsElapsed = -ClientManager.client.SecondsUntil(lastUpdate);

            projected.metal = _resources.metal;

            projected.power = _resources.power;
            projected.gold = _resources.gold;
            OutpostResourceCollection productionRate = new OutpostResourceCollection();
            // Multiplier of 1 plus the summed resourceBonus plus the premium bonus while premium
            // lasts: bonus 0.2 with premium bonus 0.5 gives 1.7.
            float num2 = 1f + this.GetBonus("resourceBonus") + ((this.IsPremium()) ? Codex.instance.premiumResourceBonus : 0f);
            productionRate.power = (Codex.instance.defaultPowerProduction + this.GetBonus("rbg")) * num2;

            productionRate.metal = (Codex.instance.defaultMetalProduction + this.GetBonus("rbm")) * num2;
          
            projected.metal = projected.metal + productionRate.metal * secondsElapsed;
            projected.power = projected.power + productionRate.power * secondsElapsed;
            // Rounds, then caps at storage, but the Max with the stored value means an amount
            // already over the cap is kept and never reduced: stored 200 with cap 150 stays 200.
            // Gold is copied without projection.
            projected.metal = Mathf.Max(_resources.metal, Mathf.Min(Mathf.RoundToInt(projected.metal), this.maxMetal));
            projected.power = Mathf.Max(_resources.power, Mathf.Min(Mathf.RoundToInt(projected.power), this.maxPower));
            return projected;
        }

        public int GetOilProduction()
        {
            return Codex.instance.defaultOilProduction + (int)GetBonus("oilProduction");
        }

        /// <summary>
        /// Production minus the oil cost of home units, outbound fleet units and queued items, each
        /// cost times its amount; the result can be negative.
        /// </summary>
        public int GetOilRemaining()
        {
            int use = 0;

            if (outbound != null)
            {
                this.outbound.units.ForEach(delegate(Unit unit) {
                    use += unit.info.oilCost * unit.amount;
                });
            }

            this.units.ForEach(delegate(Unit unit) {
                use += unit.info.oilCost * unit.amount;
            });
            
            this.queue.ForEach(delegate(BuildQueueItem item) {
                use += (Codex.instance.Get(item.type).oilCost * item.amount);
            });

            return this.GetOilProduction() - use;
        }
        
        public string ConvertToJSON()
        {
            return this.originalJSON;
        }

        /// <summary>
        /// Absent dates keep their previous value, except premium, which becomes null and then
        /// counts as no premium time in PremiumTimeLeft. A missing syncId becomes -1. queue,
        /// commanders and battlePacks keep the same list objects and are cleared and refilled,
        /// while inbound, missions and the inventories are replaced, with empty collections when
        /// absent.
        /// </summary>
        public void PopulateFromJSON(JSONWrapper json)
        {
            this.originalJSON = json.ConvertToJSON();
            this._id = json.GetString("_id", string.Empty);
            this.syncId = json.GetInt("syncId", -1);
            this.lastUpdate = (json.Get<MongoDate>("lastUpdate") ?? this.lastUpdate);
            this.queueStart = (json.Get<MongoDate>("queueStart") ?? this.queueStart);
            this.premium = json.Get<MongoDate>("premium");
            this.dateAdded = (json.Get<MongoDate>("dateAdded") ?? this.dateAdded);
            this.shield = (json.Get<MongoDate>("shield") ?? this.shield);

            // Each building gets its outpost reference right after parsing, before anything reads
            // bonuses through the buildings.
            this.buildings = Building.ParseListFromJSON("buildings", json);

            //Assign building to outpost so we can use codex stuff
            this.buildings.ForEach(delegate(Building building) { building.outpost = this; });

            this.units = Unit.ParseListFromJSON("units", json);
            this._resources = (json.Get<OutpostResourceCollection>("resources") ?? this._resources);
            this.rank = (json.Get<Ranking>("rank") ?? this.rank);
            this.queue.Clear();
            json.Get<BuildQueueItem>("queue", ref this.queue);
            this.alliance = json.GetString("alliance", null);
            this.outbound = json.Get<OutboundFleet>("outbound");

            this.inbound = (json.GetDictionary<InboundFleet>("inbound") ?? new Dictionary<string, InboundFleet>());

            this.commander = (json.Get<Commander>("commander") ?? new Commander());
            this.missions = (json.GetDictionary<Mission>("missions") ?? new Dictionary<string, Mission>());

            this.commanders.Clear();
            json.Get("commanders", ref this.commanders);

            this.inventory = (json.GetList<InventoryItem>("inventory") ?? new List<InventoryItem>());
            this.inventoryEquipped = (json.GetList<InventoryItem>("inventoryEquipped") ?? new List<InventoryItem>());

            this.battlePacks.Clear();
            json.Get("battlePacks", ref this.battlePacks);
        }

        public void Update()
        {
            bool hasUpdate = false;

            // building.Update() comes before the || so every building is updated. Putting hasUpdate
            // first would skip the rest after the first change.
            this.buildings.ForEach(delegate(Building building) { hasUpdate = building.Update() || hasUpdate; });

            // Unit.ParseListFromJSON creates one Unit for every type except None, so after a
            // populate GetShip finds an entry for each queued type.
            if (this.queue.Count > 0 && this.IsBuildQueueComplete())
            {
                foreach (BuildQueueItem item in this.queue)
                {
                    this.GetShip(item.type).amount += item.amount;
                }
                hasUpdate = true;
                this.queue.Clear();
            }

            if (hasUpdate)
            {
                // Raised once per Update, however many buildings or queue items changed.
                ClientManager.client.RaiseOutpostUpdateEvent();
            }
        }

        /// <summary>
        /// Seconds left equals queueStart plus the rounded total duration minus server time: start
        /// 1000 with durations 30 and 45.4 gives 1075, so at 1060 it returns 15. The value is
        /// negative once overdue.
        /// </summary>
        public int BuildQueueTimeLeft()
        {
            if (this.queue.Count == 0) return 0;

            float totalDurationOfQueue = 0f;

            this.queue.ForEach(delegate(BuildQueueItem item) { totalDurationOfQueue += item.duration; });

            return (queueStart.sec + Mathf.RoundToInt(totalDurationOfQueue)) - ClientManager.client.serverAdjustedUTC.sec;
        }

        /// <summary>
        /// An empty queue never counts as complete, so Update only clears a queue that has items.
        /// </summary>
        public bool IsBuildQueueComplete()
        {
            if (this.queue.Count == 0)
            {
                return false;
            }
            return this.BuildQueueTimeLeft() <= 0;
        }

        public bool IsPremium()
        {
            return this.PremiumTimeLeft() > 0f;
        }

        /// <summary>
        /// Positive while the premium date lies in the future; a null premium gives 0.
        /// </summary>
        public float PremiumTimeLeft()
        {
            return (this.premium != null) ? ClientManager.client.SecondsUntil(this.premium) : 0f;
        }

        /// <summary>
        /// Protected while fewer than protectionPeriod seconds have passed since dateAdded.
        /// </summary>
        public bool IsProtected()
        {
            return -ClientManager.client.SecondsUntil(this.dateAdded) < Codex.instance.protectionPeriod;
        }

        /// <summary>
        /// shield holds the end time. Before it the shield is Active; for shieldCooldown seconds
        /// after it the state is Recharging, and after that NotActive. With a cooldown of 3600, 100
        /// s past the end is Recharging and 4000 s past the end is NotActive.
        /// </summary>
        public Outpost.ShieldState HasShield()
        {
            float secondsLeft = ClientManager.client.SecondsUntil(this.shield);
            if (secondsLeft <= -Codex.instance.shieldCooldown)
            {
                return Outpost.ShieldState.NotActive;
            }
            if (secondsLeft < 0)
            {
                return Outpost.ShieldState.Recharging;
            }
            return Outpost.ShieldState.Active;
        }

        /// <summary>
        /// When no building matches, returns a new Building of that type with default values
        /// instead of null. That placeholder is not added to buildings and has no outpost set.
        /// </summary>
        public Building GetBuilding(Building.Type type)
        {
            Building building = this.buildings.Find(delegate(Building candidate)
            {
                return candidate.type == type;
            });
            if (building == null)
            {
                building = new Building();
                building.type = type;
            }
            return building;
        }

        public float GetShipCreationSpeed(float duration)
        {
            return this.GetBonusDuration(duration, "createSpeed");
        }

        /// <summary>
        /// Clamps to at least 5 s, divides by 1 plus the bonus, then multiplies by the premium
        /// factor and clamps again. For example, 100 s with bonus 0.25 gives 80, and with a
        /// premiumSpeedBonus of 0.5 gives 40.
        /// </summary>
        private float GetBonusDuration(float duration, string type)
        {
            duration = ((duration < 5f) ? 5f : duration);
            duration /= 1f + this.GetBonus(type);
            duration *= (this.IsPremium() ? Codex.instance.premiumSpeedBonus : 1f);
            duration = ((duration < 5f) ? 5f : duration);
            return duration;
        }

        public float GetBuildSpeed(float duration)
        {
            return this.GetBonusDuration(duration, "buildSpeed");
        }

        /// <summary>
        /// Sum of every building's level bonus for the key; with no buildings the result is 0.
        /// </summary>
        public float GetBonus(string type)
        {
            float total = 0f;
            foreach (Building building in this.buildings)
            {
                total += building.levelInfo.GetBonus(type);
            }
            return total;
        }

        /// <summary>
        /// First unit of that type, or null if none.
        /// </summary>
        public Unit GetShip(Unit.Type type)
        {
            return this.units.Find(delegate(Unit unit)
            {
                return unit.type == type;
            });
        }

        /// <summary>
        /// Removes any existing entry of the same type and appends the new one, so the unit moves
        /// to the end of units; then raises the update event.
        /// </summary>
        public void SetShip(Unit ship)
        {
            Unit unit = this.GetShip(ship.type);
            if (unit != null)
            {
                this.units.Remove(unit);
            }
            this.units.Add(ship);
            ClientManager.client.RaiseOutpostUpdateEvent();
        }

        /// <summary>
        /// Returns the first unmet requirement, or null if all are met. Type "b" needs the building
        /// at the given level, judged on GetBuilding's placeholder when the building is absent, and
        /// type "e" needs premium. Other types are not checked.
        /// </summary>
        public Requirement HasRequirements(List<Requirement> requirements)
        {
            foreach (Requirement current in requirements)
            {
                if (current.type == "b")
                {
                    Building building = this.GetBuilding(current.building);
                    if (building == null)
                    {
                        return current;
                    }
                    if (building.level < current.level)
                    {
                        return current;
                    }
                }
                else if (current.type == "e" && !this.IsPremium())
                {
                    return current;
                }
            }
            return null;
        }

        public override string ToString()
        {
            return string.Format("[Planet _id:{0}]", this._id);
        }
    }
}
