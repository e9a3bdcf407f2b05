/*
 * Fills an outpost summary panel with the owner id, thousand-separated rating, alliance, unit list
 * and commander bonus stats.
 */
using System;
using Client.Data;
using Client.Data.CodexData;
using System.Collections.Generic;
using UnityEngine;

namespace Windows
{
	public class OutpostOverview : MonoBehaviour
	{
		public TextMesh usernameText;
		public TextMesh ratingText;
		public TextMesh allianceText;
		public AttackUnitScroller scroller;
		public TextMesh statsText;
		
		List<GameObject> prefabs = new List<GameObject>();
		
		public void Show(Outpost outpost, float acc, bool showJunk)
		{
			usernameText.text = outpost._id;
			ratingText.text = outpost.rank.currentRating.ThousandSeperate();
			allianceText.text = outpost.alliance ?? string.Empty;

			var showUnits = outpost.units;

			// With showJunk on and no units present, shows the JunkTier1 units its oil production
			// would pay for: production 500 at a cost of 50 gives 10. A new list is built, so the
			// outpost's own list is untouched.
			if(showJunk)
			{
				if(showUnits.Count == 0 || showUnits.TrueForAll(unit => unit.amount == 0))
				{
					var amount = outpost.GetOilProduction() / Codex.instance.Get(Unit.Type.JunkTier1).oilCost;
					showUnits = new List<Unit>();
					showUnits.Add(new Unit { type = Unit.Type.JunkTier1, amount = amount });
				}
			}
			
			scroller.Show(showUnits, acc);
			
			var values = outpost.GetCommanderAndItems(outpost.commander._id);
			
			// Four lines, one per bonus, each written as a plus sign, the value and a percent
			// sign, such as "+5%".
			statsText.text = "+" + values.attack
					       + "%\n+" + values.defense
                           + "%\n+" + values.speed
					       + "%\n+" + values.luck + "%";
		}
	}
}
