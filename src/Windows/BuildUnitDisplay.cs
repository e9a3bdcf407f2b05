/*
 * Shows one unit type in the build strip: a spawned model, the amount owned and a lock button
 * naming the unmet requirement. Start loads a prefab named after the type, parents it at the
 * origin and refreshes. OnEnable subscribes to outpost updates and to the lock button and also
 * refreshes; OnDisable unsubscribes. Each refresh greys the model's sprites while a requirement is
 * unmet and sets them back to white once all are met. Releasing the lock button as a click opens
 * the info window of a building that is still needed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Client.Data.CodexData;

namespace Windows {
	public class BuildUnitDisplay : MonoBehaviour {
		public Unit.Type type;
		public TextMesh amountText;
		public InputElement lockButton;
		public TextMesh lockReason;

		GameObject model;

		void Start() {
			// Resources.Load uses the enum's name, so a prefab with exactly that name must sit in
			// a Resources folder.
			model = Instantiate(Resources.Load<GameObject>(type.ToString())) as GameObject;
			model.transform.parent = transform;
			model.transform.localPosition = Vector3.zero;
			// Unity calls OnEnable before Start, so on first activation the refresh in OnEnable
			// finds no model yet; this call is the one that colours it.
			HandleOnOutpostUpdated();
		}

		void OnEnable() {
			Client.ClientManager.client.OnOutpostUpdated += HandleOnOutpostUpdated;
			lockButton.inputAction += HandleLockButtonAction;
			HandleOnOutpostUpdated();
		}

		void HandleLockButtonAction (InputElement element, InputElement.InputAction action, IInput input) {
			if (action != InputElement.InputAction.UP) { return; }
			if (!input.IsConsideredClick()) { return; }
			// Opens info for the first unmet requirement naming a building; requirements without one
			// are skipped.
			foreach(Requirement requirement in Codex.instance.Get(type).requirements ) {
				// The requirement is wrapped in a one-element list so HasRequirements judges it
				// alone; a non-null result means this single requirement is unmet.
				if (requirement.building != Building.Type.None && Client.ClientManager.client.outpost.HasRequirements(new List<Requirement> { requirement }) != null) {
					BuildingInfoWindow.type = requirement.building;
					GameWindow.gameWindow.SwapView<BuildingInfoWindow>("BuildingInfoWindow", (window) => {}, true);
					break;
				}
			}
		}

		void OnDisable() {
			Client.ClientManager.client.OnOutpostUpdated -= HandleOnOutpostUpdated;
			lockButton.inputAction -= HandleLockButtonAction;
		}

		void HandleOnOutpostUpdated() {
			amountText.text = Client.ClientManager.client.outpost.GetShip(type).amount.ThousandSeperate();
			if (model != null) {
				GeekSprite[] geekSprites = model.GetComponentsInChildren<GeekSprite>();
				// A non-null result is the requirement still blocking this unit; null means every
				// requirement is met.
				Requirement requirement = Client.ClientManager.client.outpost.HasRequirements( Codex.instance.Get(type).requirements );
				if (requirement != null) {
					lockButton.gameObject.SetActive(true);
					foreach(GeekSprite geekSprite in geekSprites) {
						geekSprite.config.color = Color.gray;
						geekSprite.UpdateColors(); 
					}
					// Shows, for example, "LVL 3" with the building's name on the line below.
					lockReason.text = "LVL " + requirement.level + "\n" + requirement.building.ToString();				
				} else {
					lockButton.gameObject.SetActive(false);
					foreach(GeekSprite geekSprite in geekSprites) {
						geekSprite.config.color = Color.white;
						geekSprite.UpdateColors(); 
					}
				}
				
			}
		}
	}
}
