/*
 * A count of one unit type, with its codex stats looked up on demand, plus the parser that turns a
 * per-type JSON object into a full list of units.
 */
using Client.Data.CodexData;
using System;
using System.Collections.Generic;

namespace Client.Data
{
    public class Unit
    {

        public enum Type
        {
            None = 0,
            LightTier1,
            LightTier2,
            LightTier3,
            
            HeavyTier1,
            HeavyTier2,
            HeavyTier3,

            AirTier1,
            AirTier2,
            AirTier3,
            
            JunkTier1,
            JunkTier2,
            JunkTier3,
        }

        [JSONAttribute]
        public Unit.Type type;
        [JSONAttribute]
        public int amount;
        /// <summary>
        /// Falls back to a new UnitInfo carrying only the type when the codex has no entry, so
        /// callers get a non-null object with default stats.
        /// </summary>
        public UnitInfo info
        {
            get
            {
                return Codex.instance.Get(this.type) ?? new UnitInfo() { type = this.type };
            }
        }
        public Unit()
        {

        }

        /// <summary>
        /// Expects an object keyed by enum names such as "LightTier1". Returns one Unit for every
        /// type except None, in enum order, with 0 for missing keys, so the list length does not
        /// depend on the JSON.
        /// </summary>
        public static List<Unit> ParseListFromJSON(string name, JSONWrapper json)
		{
            JSONWrapper byType = new JSONWrapper();
            json.Get(name, ref byType);
            List<Unit> list = new List<Unit>();
            foreach (Unit.Type type in Enum.GetValues(typeof(Unit.Type)))
            {
                if (type == Unit.Type.None)
                {
                    continue;
                }
                
                Unit item = new Unit();
				item.type = type;
				item.amount = byType.GetInt(type.ToString(), 0);
                list.Add(item);
            }
            return list;
		}

        public override string ToString()
        {
            return string.Format("[Unit: info={0}, type={1} amount={2}]", info, type, amount);
        }
    }
}
