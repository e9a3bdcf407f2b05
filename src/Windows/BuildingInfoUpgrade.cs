/*
 * Upgrade panel for the building in BuildingInfoWindow.building. It shows the next level's metal,
 * power and time and either an upgrade button or a lock button with the missing requirement. Both
 * buttons lead to Build on release. While locked, Build opens the info window of the first unmet
 * building requirement instead of sending anything. Otherwise it checks resources, offers a gold
 * path through NotEnoughResourcesWindow, sends BuildRequest and reports a successful upgrade to
 * analytics.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client;
using Client.Data;
using Client.Data.CodexData;
using Util;

namespace Windows {
	public class BuildingInfoUpgrade : SubWindow {
		public InputElement upgradeButton;
		public InputElement lockButton;
		public TextMesh timeText;
		public TextMesh metalText;
		public TextMesh powerText;
		public TextMesh requirementText;

		void OnEnable() {
			upgradeButton.inputAction += HandleUpgradeButton;
			// The lock button shares the handler because Build itself recognises the locked case.
			lockButton.inputAction += HandleUpgradeButton;
		}

		void OnDisable() {
			upgradeButton.inputAction -= HandleUpgradeButton;
			lockButton.inputAction -= HandleUpgradeButton;
		}

		void HandleUpgradeButton (InputElement element, InputElement.InputAction action, IInput input) {
			if (action != InputElement.InputAction.UP) { return; }
			Build();
		}

		Requirement HasRequirements() {
			// A building with no next level counts as having no unmet requirement.
			return  BuildingInfoWindow.building.nextLevelInfo == null ? 
				null : 
				ClientManager.client.outpost.HasRequirements(BuildingInfoWindow.building.nextLevelInfo.requirements);
		}

		void BuildWithGold() {
			Build(true);
		}

		void Build() {
			Build(false);
		}
		


		public override void Refresh () {
			base.Refresh ();
			Requirement requirement = HasRequirements();
			// Exactly one of the two buttons is active at a time.
			lockButton.gameObject.SetActive( requirement != null );
			if (requirement != null) {
				requirementText.text = "LVL " + requirement.level + "\n" + requirement.building.ToString();
			}
			upgradeButton.gameObject.SetActive( requirement == null );

			// nextLevelInfo is read here without a null check, so Refresh needs the building to
			// have a next level.
			Level level = BuildingInfoWindow.building.nextLevelInfo;
			metalText.text = level.resources.metal.ThousandSeperate();
			powerText.text = level.resources.power.ThousandSeperate();
			timeText.text = TimeSpan.FromSeconds( ClientManager.client.outpost.GetBuildSpeed(level.time) ).NiceFormat();
       
		}

		void Build(bool useGold) {
			// While locked, building jumps to the first missing required building's info window
			// instead of sending a request.
			if (HasRequirements() != null) {
				foreach(Requirement requirement in BuildingInfoWindow.building.nextLevelInfo.requirements ) {
					// One-element list, so each requirement is judged alone and the first unmet
					// one that names a building wins.
					if (requirement.building != Building.Type.None && ClientManager.client.outpost.HasRequirements(new List<Requirement> { requirement }) != null) {
						BuildingInfoWindow.type = requirement.building;
						GameWindow.gameWindow.SwapView<BuildingInfoWindow>("BuildingInfoWindow", (window) => {}, true);
						break;
					}
				}
				return;
			}

			OutpostResourceCollection cost = BuildingInfoWindow.building.nextLevelInfo.resources;
			if (!useGold && ClientManager.client.outpost.resources < cost) {
				NotEnoughResourcesWindow.Show(cost, BuildWithGold);
				return;
			}

			// On the gold path nothing is sent when the gold stock is below the cost's gold value.
			if (useGold && ClientManager.client.outpost.resources.gold < cost.GetGoldValue()) {
				return;
			}

			LoadingWindow.Show("Building..", () => {
				ClientManager.client.Send<BuildRequest>(new BuildRequest(BuildingInfoWindow.building.type, useGold) , (request, result) => {
					if (result.error == null) {
						LoadingWindow.Hide();

						RawplotItem event_data = new RawplotItem();
                        // The "Upgrade" event is tracked only if the game settings define it, with
                        // the building type and the level being reached (current level + 1).
                        if (GameSettings.instance.definition.GetRawplotItem(ref event_data, "Upgrade"))
                        {
                            event_data.stringParamTwo = BuildingInfoWindow.building.type.ToString();
                            event_data.intParamOne = (BuildingInfoWindow.building.level + 1).ToString();
                            Rawplot.Track(event_data);
                        }

                        // Tapjoy gets the level as read when the reply arrives, without the +1
                        // used above.
                        TapjoyEngagement.BuildingUpgrade(BuildingInfoWindow.building.type, BuildingInfoWindow.building.level);
					} else {
						LoadingWindow.SetCloseMessage(result.error.desc);
					}
				});
			});
		}
	}
}
