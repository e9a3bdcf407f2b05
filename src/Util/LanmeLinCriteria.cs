/*
 * A criterion read from JSON that compares one of the logged-in player's outpost values, chosen by
 * its type string, with a configured number, using the operator string through StringOperate from
 * the base class. IsMet is false while logged out or for a type no case handles.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace Util
{
	public class LanmeLinCriteria : OperatorCriteria, ICriteria
	{
		private string type;
		public int value = 1000;
		public string op = "=";

		public static IEnumerable<string> GetHandles()
		{
			yield return "hqlevel";
			yield return "armsfactorylevel";
			yield return "rating";
			yield return "metal";
			yield return "power";
			yield return "gold";
		}

		public void Call()
		{
		}

		public bool IsMet()
		{
			if (!Client.ClientManager.client.isLoggedIn)
			{
				return false;
			}

			switch (type)
			{
                case "hqlevel":
					return StringOperate(op, Client.ClientManager.client.outpost.GetBuilding(Building.Type.Headquarters).level, value);
                case "armsfactorylevel":
					return StringOperate(op, Client.ClientManager.client.outpost.GetBuilding(Building.Type.ArmsFactory).level, value);
                case "rating":
					return StringOperate(op, Client.ClientManager.client.outpost.rank.currentRating, value);
                case "metal":
                    // Resources are floored before the comparison, so 999.9 metal compares as 999.
                    return StringOperate(op, Mathf.FloorToInt(Client.ClientManager.client.outpost.resources.metal), value);
                case "power":
                    return StringOperate(op, Mathf.FloorToInt(Client.ClientManager.client.outpost.resources.power), value);
				case "oilcap":
					return StringOperate(op, Client.ClientManager.client.outpost.GetOilProduction(), value);
                case "gold":
                    return StringOperate(op, Mathf.FloorToInt(Client.ClientManager.client.outpost.resources.gold), value);
			}

			return false;
		}

		public void PopulateFromJSON(JSONWrapper json)
		{
			json.Get("value", ref value);
			json.Get("operator", ref op);
			// type defaults to "??", which matches no case, so IsMet then returns false.
			type = json.GetString("type", "??");
		}
	}
}
