/*
 * Battle report models filled from JSON: BattleResult holds both sides, the victor and a list of
 * turns, and computes a relative progress value for a given side at a given turn. Each class keeps
 * the JSON text it was populated from and returns it unchanged from ConvertToJSON, so re-encoding
 * ignores any later state. BattleSide and BattleAttributes start from "{}", while BattleResult
 * returns null until populated.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Client.Data;

namespace Client.Battle {
    public class BattleResult : IJSONEncodable, IJSONEntity {
        private string json;

        public BattleResult() {
        }

        public BattleSide attackerInfo { get; private set; }

        public BattleSide defenderInfo { get; private set; }

        public string victor { get; private set; }

        public List<BattleTurn> turns { get; private set; }

        public void PopulateFromJSON(JSONWrapper json) {
            this.json = json.ConvertToJSON();
            this.attackerInfo = json.Get<BattleSide>("attackerInfo");
            this.defenderInfo = json.Get<BattleSide>("defenderInfo");
            // The current value is passed as the fallback for a missing key.
            this.victor = json.GetString("victor", victor);
            // A fresh list is passed by ref for Get to fill.
            var turns = new List<BattleTurn>();
            json.Get<BattleTurn>("turns", ref turns);
            this.turns = turns;
        }

        public string ConvertToJSON() {
            return json;
        }

        /// <summary>
        /// Fraction of the attacker's total unit amount still standing after adding attackerKilled
        /// over turns 0 to turn-1; for example, 100 units with 30 killed gives 0.7. turn must not
        /// exceed the number of turns.
        /// </summary>
        private float GetAttackerProgress(int turn) {
            float total = 0f;
            float killed = 0f;
            attackerInfo.units.ForEach(unit => total += unit.amount);
            for (int i = 0; i < turn; i++) {
                killed += this.turns[i].attackerKilled;
            }
            return (total - killed) / total;
        }
        /// <summary>
        /// Works like the attacker version but also counts turn itself (indices 0 to turn), so turn
        /// must be a valid index.
        /// </summary>
        private float GetDefenderProgress(int turn) {

            float total = 0f;
            float killed = 0f;
            defenderInfo.units.ForEach(unit => total += unit.amount);
            for (int i = 0; i <= turn; i++) {
                killed += this.turns[i].defenderKilled;
            }
            return (total - killed) / total;
        }

        /// <summary>
        /// Compares both remaining fractions, clamped to [0.001, 0.999] so the divisor is never
        /// zero, and takes the gap relative to the larger one. For example, defender 0.9 and
        /// attacker 0.3 give f = 0.6 / 0.9 ≈ 0.667; the attacker's username gets 1 - f ≈ 0.333 and
        /// any other id gets 0.667.
        /// </summary>
        public float GetProgressFor(string id, int turn) {

            var defender = Mathf.Clamp(GetDefenderProgress(turn), 0.001f, 0.999f);
            var attacker = Mathf.Clamp(GetAttackerProgress(turn), 0.001f, 0.999f);
            float f;
            if (defender > attacker) {
                f = (defender - attacker) / defender;
            }
            else {
                f = (attacker - defender) / attacker;
            }
            // Any id other than the attacker's username, including the defender's, receives f.
            if (id == this.attackerInfo.username)
                return 1 - f;
            else
                return f;

        }
    }
    [Serializable]
    public class BattleSide : IJSONEncodable, IJSONEntity {
        private string originalJson = "{}";

        public BattleSide() { }

        public string username { get; private set; }

        public List<Unit> units { get; private set; }

        public List<Unit> lost { get; private set; }

        public int rating { get; private set; }

        public int ratingChange { get; private set; }

        public int expChange { get; private set; }

        public BattleAttributes attributes { get; private set; }

        public void PopulateFromJSON(JSONWrapper json) {
            this.originalJson = json.ConvertToJSON();
            this.username = json.GetString("username", username);
            // Units and losses are parsed by Unit's own list helper rather than by Get.
            this.units = Unit.ParseListFromJSON("units", json);
            this.lost = Unit.ParseListFromJSON("lost", json);
            this.rating = json.GetInt("rating", rating);
            this.ratingChange = json.GetInt("ratingChange", ratingChange);
            this.expChange = json.GetInt("expChange", expChange);
            this.attributes = json.Get<BattleAttributes>("attributes");
        }

        public string ConvertToJSON() {
            return originalJson;
        }
    }

    [Serializable]
    public class BattleAttributes : IJSONEncodable, IJSONEntity {
        private string originalJson = "{}";

        public BattleAttributes() {

        }

        public string commander { get; private set; }

        public int attack { get; private set; }

        public int defense { get; private set; }

        public int speed { get; private set; }

        public int luck { get; private set; }

        public void PopulateFromJSON(JSONWrapper json) {
            this.originalJson = json.ConvertToJSON();
            this.commander = json.GetString("commander", commander);
            this.attack = json.GetInt("attack", attack);
            this.defense = json.GetInt("defense", defense);
            this.speed = json.GetInt("speed", speed);
            this.luck = json.GetInt("luck", luck);
        }

        public string ConvertToJSON() {
            return originalJson;
        }
    }
}
