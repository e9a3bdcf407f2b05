using UnityEngine;
using Client;
using Client.Data;

namespace Windows {
	/// <summary>
	/// Info of one building of the outpost, with the panel that fits it: the upgrade while one is
	/// under way, the highest level when there is no next one, else the upgrade to the next level.
	/// type is set before the window opens.
	/// </summary>
	public class BuildingInfoWindow : BaseWindow {
		public static Building.Type type;

		public BuildingInfoUpgrade upgradeView;
		public BuildingInfoUpgrading upgradingView;
		public BuildingInfoMaxLevel maxLevelView;

		/// <summary>
		/// The outpost's building of type.
		/// </summary>
		public static Building building {
			get { return ClientManager.client.outpost.GetBuilding(type); }
		}

		public override void Refresh() {
			if (building.status != null) {
				views.View(upgradingView);
			} else if (building.nextLevelInfo == null) {
				views.View(maxLevelView);
			} else {
				views.View(upgradeView);
			}
			base.Refresh();
		}
	}
}
