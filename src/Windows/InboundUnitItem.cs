/*
 * One row of the incoming attacks list. Each frame it writes the fleet's origin and either a
 * minutes:seconds ETA or ATTACKING! once the arrival time has passed. Until SetFleet is called the
 * row does nothing.
 */
using System;
using UnityEngine;
using Client.Data.CodexData;
using Client.Data;
namespace Windows {
	public class InboundUnitItem : MonoBehaviour {
		public TextMesh infoText;
		InboundFleet fleet;
		public void SetFleet(InboundFleet fleet) {
			this.fleet = fleet;
		}

		void Update() {
			if (fleet == null) { return; }
			TimeSpan time = TimeSpan.FromSeconds(Client.ClientManager.client.SecondsUntil(fleet.end));
			string result = "ATTACK FROM: " + fleet.from.SetGreen();
			if (Client.ClientManager.client.SecondsUntil(fleet.end) <= 0)
			{
				result += "\nATTACKING!";
			} else {
				// Whole hours are folded into the minutes: 1 h 05 min shows as 65:00.
				result += "\nINCOMING e.t.a: " + ((int)time.TotalMinutes).ToString().ZeroPadLeft(2).SetOrange() + ":".SetOrange() + time.Seconds.ToString().ZeroPadLeft(2).SetOrange();
			}
			

			infoText.text = result;
		}
	}
}
