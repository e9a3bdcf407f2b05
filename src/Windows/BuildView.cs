/*
 * Lets the player choose how many units of the selected type to build and shows their stats, cost,
 * build time and oil use before sending the order. Setting selectedType resets the count,
 * refreshes and switches the engine sound. The + and - buttons step the count on release; while
 * one is held, Update repeats the step every 0.05 s after a 2 s delay. Every change is clamped by
 * MaxBuild, which is zero while the unit is locked and is otherwise limited by remaining oil and
 * BuildMax. Building checks resources first and offers a gold alternative through
 * NotEnoughResourcesWindow.
 */
using System;
using UnityEngine;
using Client.Data.CodexData;
using Client.Data;
using Util;
using Client;

namespace Windows {
	public class BuildView : SubWindow {
		/// <summary>
		/// Upper bound on units in one order, however much oil remains.
		/// </summary>
		const int BuildMax = 500;

		public TextMesh buildCountText;
		public TextMesh nameText;
		public TextMesh descriptionText;
		public GeekSprite attackBar;
		public GeekSprite defenseBar;
		public GeekSprite speedBar;
		public TextMesh metalCostText;
		public TextMesh powerCostText;
		public TextMesh oilCostText;
		public TextMesh timeText;
		public TextMesh oilOverviewText;
		public InputElement incButton;
		public InputElement decButton;
		public InputElement buildButton;
		/// <summary>
		/// Seconds until Update applies the next repeated step.
		/// </summary>
		public float buttonPressTimer;
		/// <summary>
		/// Step applied per repeat: +1 or -1 while a button is held down, 0 otherwise.
		/// </summary>
		public int buttonBuildPressed;
		public int buildCount;
		Client.Data.Unit.Type _selectedType = Client.Data.Unit.Type.LightTier1;
		public GeekSprite oilBar;

		public Client.Data.Unit.Type selectedType {
			get {
				return _selectedType;
			}
			set {
				_selectedType = value;
				buildCount = 0;
				Refresh();
				
				EngineSoundManager.AllOff();
				EngineSoundManager.Play(_selectedType);
			}
		}
		
		void OnEnable() {
			incButton.inputAction += HandleIncButtonAction;
			decButton.inputAction += HandleDecButtonAction;
			buildButton.inputAction += HandleBuildButtonAction;
		}

		void OnDisable() {
			incButton.inputAction -= HandleIncButtonAction;
			decButton.inputAction -= HandleDecButtonAction;
			buildButton.inputAction -= HandleBuildButtonAction;
			EngineSoundManager.AllOff();
		}

		void HandleDecButtonAction (InputElement element, InputElement.InputAction action, IInput input) {
			if (action == InputElement.InputAction.DOWN) { 
				// Holding down starts the repeat after 2 seconds; the release below sets the step
				// back to 0.
				buttonBuildPressed = -1;
				buttonPressTimer = 2f;
			}

			if (action != InputElement.InputAction.UP) { return; }
			// The release adds one last step, so a quick tap changes the count by exactly one.
			buildCount = Mathf.Clamp(buildCount - 1, 0, MaxBuild());
			buttonBuildPressed = 0;
			Refresh();
		}

		void HandleIncButtonAction (InputElement element, InputElement.InputAction action, IInput input) {
			if (action == InputElement.InputAction.DOWN) { 
				buttonBuildPressed = 1;
				buttonPressTimer = 2f;
			}
			if (action != InputElement.InputAction.UP) { return; }

			buildCount = Mathf.Clamp(buildCount + 1, 0, MaxBuild());
			buttonBuildPressed = 0;
			Refresh();
		}

		void HandleBuildButtonAction (InputElement element, InputElement.InputAction action, IInput input) {
			if (action != InputElement.InputAction.UP) { return; }
			if(buildCount <= 0) { return; }
			BuildUnits();
		}

		void Update() {
			// This runs every frame even with no button held; the step is then 0, so every 0.05 s
			// it only re-clamps and refreshes, which keeps costs and oil in line with the outpost.
			this.buttonPressTimer -= Time.deltaTime;
			if(this.buttonPressTimer <= 0f) {
				this.buttonPressTimer = 0.05f;
				buildCount = Mathf.Clamp(buildCount + buttonBuildPressed, 0, MaxBuild());
				Refresh();
			}
		}

		void UpdateBuildCount() {
			// Re-clamping lowers the count if oil or requirements changed since it was chosen.
			buildCount = Mathf.Clamp(buildCount, 0, MaxBuild());
			buildCountText.text = buildCount.ThousandSeperate();
		}

		public override void Refresh() {
			base.Refresh();

			UpdateBuildCount();

			UnitInfo info = Codex.instance.Get(selectedType);
			nameText.text = info.name;
			descriptionText.text = info.description.Wrap(23);

			// Each bar shows the stat as a fraction of the codex maximum: attack 30 with a maximum
			// of 120 crops the bar to 0.25 of its width.
			attackBar.config.crop.xMax = Mathf.Clamp01(((float)info.attack / (float)UnitInfo.MaxAttack));
			attackBar.RegenerateMesh();

			defenseBar.config.crop.xMax = Mathf.Clamp01(((float)info.defense / (float)UnitInfo.MaxDefense));
			defenseBar.RegenerateMesh();

			speedBar.config.crop.xMax = Mathf.Clamp01(((float)info.speed / (float)UnitInfo.MaxSpeed));
			speedBar.RegenerateMesh();

			OutpostResourceCollection cost = BuildCost();
			metalCostText.text = Mathf.FloorToInt(cost.metal).ThousandSeperate();
			powerCostText.text = Mathf.FloorToInt(cost.power).ThousandSeperate();
			oilCostText.text = (info.oilCost * buildCount).ToString();

			// Costs above the current stock are only coloured red; the build button still goes
			// through BuildUnits, which does its own check.
			if (cost.metal > ClientManager.client.outpost.resources.metal) {
				metalCostText.text = metalCostText.text.SetRed();
			}

			if (cost.power > ClientManager.client.outpost.resources.power) {
				powerCostText.text = powerCostText.text.SetRed();
			}

			float duration = ClientManager.client.outpost.GetShipCreationSpeed(info.buildSpeed * buildCount);
			// Adding the duration to the server time and subtracting it again rounds it up to
			// whole seconds and yields a TimeSpan for NiceFormat.
			MongoDate end = ClientManager.client.serverAdjustedUTC.AddSeconds(Mathf.CeilToInt(duration));
			TimeSpan time = (DateTime)end - (DateTime)ClientManager.client.serverAdjustedUTC;
			timeText.text = time.NiceFormat();

			oilOverviewText.text = OilUsed() + "/" + ClientManager.client.outpost.GetOilProduction();
			// Oil already in use plus this order's oil, over production: 80 used of 100 fills 0.8
			// of the bar, and anything beyond production is clamped to full.
			oilBar.config.crop.xMax = Mathf.Clamp01(((float)OilUsed() / (float)ClientManager.client.outpost.GetOilProduction()));
			oilBar.RegenerateMesh(); 
		}

		int MaxBuild() {
			UnitInfo info = Codex.instance.Get(selectedType);
			if (info == null) { return 0; }

			Requirement unlock = ClientManager.client.outpost.HasRequirements(info.requirements);
			if (unlock != null) { return 0; }

			int oil = ClientManager.client.outpost.GetOilRemaining();
		
			// Integer division drops leftover oil: 130 remaining at 20 per unit allows 6 units,
			// and the result never exceeds 500 or goes below 0.
			return Mathf.Min(BuildMax, Mathf.Max(0, oil / info.oilCost));
		}

		OutpostResourceCollection BuildCost() {
			UnitInfo info = Codex.instance.Get(selectedType);
			if (info == null) { return new OutpostResourceCollection(); }
			return info.cost * (float)buildCount;
		}

		int OilUsed() {
			UnitInfo info = Codex.instance.Get(selectedType);
			if (info == null) { return 0; }
			// Oil already committed is production minus what remains; this order adds oilCost
			// times the count.
			int oil = ClientManager.client.outpost.GetOilProduction() - ClientManager.client.outpost.GetOilRemaining();
			oil += (info.oilCost * buildCount);
			return oil;
		}

		void BuildUnitsWithGold() {
			BuildUnits(true);
		}

		void BuildUnits() {
			BuildUnits(false);
		}

		void BuildUnits(bool useGold) {
			// Without gold, short resources open NotEnoughResourcesWindow, whose callback comes
			// back through BuildUnitsWithGold; with gold this local check is skipped.
			if (!useGold && ClientManager.client.outpost.resources < BuildCost()) {
				NotEnoughResourcesWindow.Show(BuildCost(), BuildUnitsWithGold);
				return;
			}

			LoadingWindow.Show("Building..", () => {
				// On success the loading window is hidden; on failure it stays open with the
				// server's error text.
				ClientManager.client.Send<CreateRequest>(new CreateRequest(selectedType, buildCount, useGold) , (request, result) => {
					if (result.error == null) {
						LoadingWindow.Hide();
						TapjoyEngagement.BuiltUnit(selectedType, buildCount);
					} else {
						LoadingWindow.SetCloseMessage(result.error.desc);
					}
				});
			});
		}
	}
}
