/*
 * Metal, power and gold amounts that Outpost uses for stored and projected stock, with
 * element-wise arithmetic, comparisons and a conversion to a single gold value.
 */
using Client.Data.CodexData;
using UnityEngine;

namespace Client.Data
{
	public class OutpostResourceCollection : IJSONEntity
	{
		public float metal;
		public float power;
		public float gold;
		public OutpostResourceCollection()
		{
		}
		public void PopulateFromJSON(JSONWrapper json)
		{
			json.Get("metal", ref this.metal);
			json.Get("power", ref this.power);
			json.Get("gold", ref this.gold);
		}
		/// <summary>
		/// Copies the values rather than keeping the reference; a null target throws.
		/// </summary>
		public void UpdateFrom(OutpostResourceCollection target)
		{
			this.metal = target.metal;
			this.power = target.power;
			this.gold = target.gold;
		}
		/// <summary>
		/// Each resource is rounded separately after division by its codex rate: metal 260 at 100,
		/// power 40 at 50 and gold 5 give 3 + 1 + 5 = 9.
		/// </summary>
		public int GetGoldValue()
		{
			return Mathf.RoundToInt(this.metal / Codex.instance.goldValueMetal) + Mathf.RoundToInt(this.power / Codex.instance.goldValuePower) + Mathf.RoundToInt(this.gold);
		}
		public override string ToString()
		{
			return string.Format("[OutpostResourceCollection Metal:{0} Power:{1} Gold:{2} Value:{3}]", new object[]
			{
				this.metal,
				this.power,
				this.gold,
				this.GetGoldValue()
			});
		}

		/// <summary>
		/// &lt; and &lt;= hold when any single resource qualifies, while &gt; and &gt;= need all
		/// three. So a (10, 10, 10) against b (5, 20, 5) in power, metal, gold order makes a &lt; b
		/// true and a &gt;= b false.
		/// </summary>
		public static bool operator <(OutpostResourceCollection a, OutpostResourceCollection b)
		{
			return a.power < b.power || a.metal < b.metal || a.gold < b.gold;
		}

		public static bool operator >(OutpostResourceCollection a, OutpostResourceCollection b)
		{
			return a.power > b.power && a.metal > b.metal && a.gold > b.gold;
		}

		public static bool operator >=(OutpostResourceCollection a, OutpostResourceCollection b)
		{
			return a.power >= b.power && a.metal >= b.metal && a.gold >= b.gold;
		}

		/// <summary>
		/// Scales each resource by b into a new object, leaving a unchanged.
		/// </summary>
		public static OutpostResourceCollection operator *(OutpostResourceCollection a, float b)
		{
			return new OutpostResourceCollection()
			{
				power = a.power* b,
				metal = a.metal * b,
				gold = a.gold * b
			};
		}

		public static bool operator <=(OutpostResourceCollection a, OutpostResourceCollection b)
		{
			return a.power <= b.power || a.metal <= b.metal || a.gold <= b.gold;
		}

		// Addition operator to return the sum of 2 resource objects
		public static OutpostResourceCollection operator +(OutpostResourceCollection a, OutpostResourceCollection b)
		{
			return new OutpostResourceCollection()
			{
				power = a.power + b.power,
				metal = a.metal + b.metal,
				gold = a.gold + b.gold
			};
		}

	}
}
