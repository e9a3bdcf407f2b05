/*
 * Panel for a building whose upgrade is under way. Each frame it shows the remaining time, a
 * progress bar and the gold price to finish now. Releasing the speed button as a click checks the
 * gold and sends BuildCollectFilter with its flag set to true. Too little gold opens
 * NotEnoughResourcesWindow, which can call SpeedUp again.
 */
using System;
using UnityEngine;
using Client;
using Client.Data;
using Client.Data.CodexData;

namespace Windows {
	public class BuildingInfoUpgrading : SubWindow {
		public TextMesh timerText;
		public GeekSprite timerBar;
		public TextMesh goldCostText;
		public InputElement speedButton;

		void OnEnable() {
			speedButton.inputAction += HandleSpeedButtonAction;
		}

		void OnDisable() {
			speedButton.inputAction -= HandleSpeedButtonAction;
		}

		void HandleSpeedButtonAction (InputElement element, InputElement.InputAction action, IInput input) {
			if (action != InputElement.InputAction.UP) { return; }
			if (!input.IsConsideredClick()) { return; }
			SpeedUp();
		}

		void SpeedUp() {
			// The cost is gold only, priced by the codex from the seconds still left.
			OutpostResourceCollection cost = new OutpostResourceCollection { gold = GoldSpeedCost() };
			if (ClientManager.client.outpost.resources < cost) {
				// The callback is SpeedUp itself, so gold is checked again before anything is
				// sent.
				NotEnoughResourcesWindow.Show(cost, SpeedUp);
				return;
			}

			LoadingWindow.Show("Loading..", () => {
				ClientManager.client.Send<BuildCollectFilter>(new BuildCollectFilter(BuildingInfoWindow.building.type, true) , (request, result) => {
					if (result.error == null) {
						LoadingWindow.Hide();
					} else {
						LoadingWindow.SetCloseMessage(result.error.desc);
					}
				});
			});
		}

		int GoldSpeedCost() {
			return Codex.instance.SpeedUpGold(TimeLeft());
		}

		float TimeLeft() {
			Building info = BuildingInfoWindow.building;
			// No selected building or no upgrade under way gives zero time left and so the gold cost
			// for zero seconds.
			return info == null || info.status == null ? 0f : ClientManager.client.SecondsUntil(info.status.end);
		}
		
		void Update() {
			Building info = BuildingInfoWindow.building;
			// Time and bar change only while a status exists; the gold price below updates
			// regardless.
			if (info.status != null) {
				
				timerText.text = TimeSpan.FromSeconds(ClientManager.client.SecondsUntil(info.status.end)).NiceFormat();
				// Progress is used directly as the crop width, so it is expected in 0 to 1.
				timerBar.config.crop = new Rect(0, 0, info.status.progress, 1);
				timerBar.RegenerateMesh();

			}
			goldCostText.text = GoldSpeedCost().ThousandSeperate();
		}
	}
}
