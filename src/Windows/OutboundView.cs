/*
 * Shows the outgoing attack each frame. It toggles the panels on whether a fleet exists, then
 * shows the outpost commander's sprite, name and bonus attributes, the target and the ETA.
 * Attributes come from GetCommanderAndItems for the commander's id, and a commander the codex
 * doesn't know shows as "???".
 */
using System;
using Client.Data;
using Client;
using Client.Data.CodexData;
using UnityEngine;

namespace Windows {
	public class OutboundView : SubWindow {
		public GameObject hasOutbound;
		public GameObject noOutbound;
		public TextMesh targetText;
		public TextMesh etaText;
		public TextMesh commmanderText;
		public TextMesh attributesText;
		public CommanderSprite sprite;

		void Update() {
			OutboundFleet fleet = ClientManager.client.outpost.outbound;
			if (fleet == null) {
				noOutbound.SetActive(true);
				hasOutbound.SetActive(false);
				return;
			}

			noOutbound.SetActive(false);
			hasOutbound.SetActive(true);
			sprite.Swap(ClientManager.client.outpost.commander._id);
			BattleAttributes attributes = ClientManager.client.outpost.GetCommanderAndItems(ClientManager.client.outpost.commander._id);
			CommanderInfo commander = Codex.instance.GetCommanderInfo(attributes.commander);
			commmanderText.text = "COMMANDER: " + (commander == null ? "???" : commander.name);

			attributesText.text = "ATTACK: +" + attributes.attack + "%\nDEFENSE: +" + attributes.defense +"%\nSPEED: +" + attributes.speed + "%\nLUCK: +" + attributes.luck +"%";

			targetText.text = fleet.to;

			// Once the arrival time has passed, the ETA is replaced by ATTACKING!.
			if (ClientManager.client.SecondsUntil(fleet.end) <= 0) {
				etaText.text = "ATTACKING!";	
			} else {
				etaText.text = "E.T.A: " + TimeSpan.FromSeconds(ClientManager.client.SecondsUntil(fleet.end)).NiceFormat().SetOrange();
			}
		}
	}
}
