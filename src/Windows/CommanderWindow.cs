/*
 * Commander screen with a profile view and an inventory view, switched by two buttons. Each switch
 * shows the view through the base window's views and moves the nav tab under the matching button.
 * Start opens the profile view. ShowInventoryView returns the view so callers can go on, for
 * example, to ShowStored.
 */
using UnityEngine;
using Client;
using Client.Data;

namespace Windows {
	public class CommanderWindow : BaseWindow {
		public MainNavTab navTab;

		public InputElement profileButton;
		public InputElement inventoryButton;

		public CommanderProfileView profileView;
		public CommanderInventoryView inventoryView;
		
		protected override void OnEnable() {
			base.OnEnable();
			profileButton.inputAction += HandleMenuButtonAction;
			inventoryButton.inputAction += HandleMenuButtonAction;
		}

		protected override void OnDisable() {
			base.OnDisable();
			profileButton.inputAction -= HandleMenuButtonAction;
			inventoryButton.inputAction -= HandleMenuButtonAction;
		}

		protected override void Start() {
			base.Start();
			ShowCommanderView();
		}

		void HandleMenuButtonAction (InputElement element, InputElement.InputAction action, IInput input) {
			if (action != InputElement.InputAction.UP) { return; }
			// One handler serves both buttons and tells them apart by the element passed in.
			if (element == profileButton) {
				ShowCommanderView();
			} else if (element == inventoryButton) {
				ShowInventoryView();
			}
		}


		public void ShowCommanderView() {
			views.View(profileView);
			navTab.MoveTo(profileButton.transform);
		}

		public CommanderInventoryView ShowInventoryView() {
			views.View(inventoryView);
			navTab.MoveTo(inventoryButton.transform);
			return inventoryView;
		}	
	}
}
