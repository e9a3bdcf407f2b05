/*
 * Switches between the equipped and stored item panels by tab: index 0 shows equipped, 1 shows
 * stored, and any other index hides both. ShowStored and ShowEquiped select those tabs from code.
 */
using UnityEngine;
using Client;
using Client.Data;
using Client.Data.CodexData;
using Util;

namespace Windows {
	public class CommanderInventoryView : SubWindow {
		public TabMenu tabMenu;
		public GameObject equipped;
		public GameObject stored;

		void OnEnable() {
			tabMenu.OnTabSelected += HandleOnTabSelected;
		}

		void OnDisable() {
			tabMenu.OnTabSelected -= HandleOnTabSelected;
		}


		void HandleOnTabSelected (int index) {
			equipped.SetActive(index == 0);
			stored.SetActive(index == 1);
		}

		public void ShowStored() {
			tabMenu.SwapTab(1);
		}

		public void ShowEquiped() {
			tabMenu.SwapTab(0);
		}
		
	}
}
