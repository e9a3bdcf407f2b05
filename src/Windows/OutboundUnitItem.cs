/*
 * Shows each frame how many units of one type are in the outgoing fleet; a type not in the fleet
 * shows 0, and with no fleet the text is left as it was.
 */
using Client.Data;
using Client.Data.CodexData;

namespace Windows {
	public class OutboundUnitItem : UnityEngine.MonoBehaviour {
		public Unit.Type unitType;
		public UnityEngine.TextMesh countText;

		void Update() {
			OutboundFleet fleet = Client.ClientManager.client.outpost.outbound;
			if (fleet == null) { return; }
			Unit unit = fleet.units.Find((fleetUnit) => { return fleetUnit.type == unitType; });
			countText.text = "x".SetSize(33).SetOrange() + (unit == null ? 0 : unit.amount).ThousandSeperate();
		}
	}
}
