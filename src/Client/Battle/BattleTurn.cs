/*
 * One battle turn read from a compact JSON object with the keys dt, at, dc, ac, dk, ak, acr and
 * dcr, keeping the source text for ConvertToJSON.
 */
using System;
using Client.Data;

namespace Client.Battle {
    [Serializable]
    public class BattleTurn : IJSONEncodable, IJSONEntity {
        public Unit.Type defenderType;
        public Unit.Type attackerType;
        public int defenderCount;
        public int attackerCount;
        public int defenderKilled;
        public int attackerKilled;
        public bool attackerCritical;
        public bool defenderCritical;

        /// <summary>
        /// Null until PopulateFromJSON runs, so ConvertToJSON returns null before then.
        /// </summary>
        private string json;

        public BattleTurn() {

        }


        public void PopulateFromJSON(JSONWrapper json) {
            this.json = json.ConvertToJSON();
            // Missing keys default to Unit.Type.None, 0 and false.
            this.defenderType = json.GetEnum<Unit.Type>("dt", Unit.Type.None);
            this.attackerType = json.GetEnum<Unit.Type>("at", Unit.Type.None);
            this.defenderCount = json.GetInt("dc", 0);
            this.attackerCount = json.GetInt("ac", 0);
            this.defenderKilled = json.GetInt("dk", 0);
            this.attackerKilled = json.GetInt("ak", 0);
            this.attackerCritical = json.GetBool("acr", false);
            this.defenderCritical = json.GetBool("dcr", false);
        }

        public string ConvertToJSON() {
            return json;
        }

        public override string ToString() {
            // Shows each side's losses as killed/count, for example d:12/40.
            return string.Format("[BattleTurn at:{0} dt:{1} d:{2} a:{3}]", this.attackerType, this.defenderType, this.defenderKilled + "/" + this.defenderCount, this.attackerKilled + "/" + this.attackerCount);
        }
    }
}
