/*
 * Refresh activates whichever of the active, inactive or recharging objects matches the outpost's
 * shield state. It also starts countdowns to the shield time and to the end of its cooldown.
 */
using Client;
using Client.Data;
using UI;
using UnityEngine;

namespace Windows
{
	public class ShopShieldsView : SubWindow
	{
		public GameObject activeState;
		public GameObject inactiveState;
		public GameObject rechargingState;
		public CountDownText shieldRechargeLeft;
		public CountDownText shieldTimeLeft;
		
		public override void Refresh ()
		{
			base.Refresh ();
			
			activeState.SetActive(ClientManager.client.outpost.HasShield() == Outpost.ShieldState.Active);
			inactiveState.SetActive(ClientManager.client.outpost.HasShield() == Outpost.ShieldState.NotActive);
			rechargingState.SetActive(ClientManager.client.outpost.HasShield() == Outpost.ShieldState.Recharging);
			
			// The recharge countdown ends shieldCooldown seconds after the shield time.
			shieldRechargeLeft.CountTo(ClientManager.client.outpost.shield.AddSeconds(Client.Data.CodexData.Codex.instance.shieldCooldown));
			shieldTimeLeft.CountTo(ClientManager.client.outpost.shield);
		}
	}
}
