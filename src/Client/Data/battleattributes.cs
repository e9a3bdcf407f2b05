/*
 * Holds a commander name and four combat stats. PopulateFromJSON overlays whatever keys the JSON
 * has onto current values, ConvertToJSON returns the last raw text ("{}" before any), and + adds
 * two sets stat by stat.
 */
using UnityEngine;
using Client;

namespace Client.Data
{
	public class BattleAttributes : IJSONEncodable, IJSONEntity
	{
		public string commander { get; private set; }
		public int attack { get; private set; }
		public int defense { get; private set; }
		public int speed { get; private set; }
		public int luck { get; private set; }
		
		private string originalJson = "{}";

		public BattleAttributes(string commander, int attack, int defense, int speed, int luck)
		{
			this.commander = commander;
			this.attack = attack;
			this.defense = defense;
			this.speed = speed;
			this.luck = luck;
		}

		public BattleAttributes()
		{
		}

		public void PopulateFromJSON(JSONWrapper json)
		{
			originalJson = json.ConvertToJSON();
			// Each current value is the default, so keys absent from the JSON leave fields
			// unchanged.
			commander = json.GetString("commander", commander);
			attack = json.GetInt("attack", attack);
			defense = json.GetInt("defense", defense);
			speed = json.GetInt("speed", speed);
			luck = json.GetInt("luck", luck);
		}
		
		public string ConvertToJSON()
		{
			return originalJson;
		}

		/// <summary>
		/// The commander comes from the left operand only; the result is never populated, so its
		/// ConvertToJSON returns "{}".
		/// </summary>
		public static BattleAttributes operator +(BattleAttributes c1, BattleAttributes c2)
		{
			return new BattleAttributes(c1.commander, c1.attack + c2.attack, c1.defense + c2.defense, c1.speed + c2.speed, c1.luck + c2.luck);
		}
	}
}
