/*
 * Shows one alliance's region. Load clears the window's buildings and lays out a pattern derived
 * from the alliance's seed: AI buildings on an outer spiral, twenty member plots nearer the
 * middle, and scenery added once. Map clicks arrive through HandleIsoCameraAction. The centre tile
 * opens the alliance or alliance-creation view, and other tiles select a building, whose id in
 * selectedId is what the attack button acts on. An alliance update from the client reloads the
 * view only for the alliance on display, and Update refreshes the AI buildings' victory points
 * when the viewed alliance reports a change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Client.Data;
using Client.Data.CodexData;
using World;
using TiledMap;

namespace Windows {
	public class RegionWindow : ISOWindow<WorldBuilding> {
		public TextMesh allianceLabel;
		public InputElement allianceButton;
		public InputElement attackButton;
		public MenuPopup menuPopup;
		public Client.Data.Alliance currentlyViewing;
		public GameObject[] prefabs;
		
		public string selectedId = string.Empty;
		
		public List<RegionAIBuilding> aiBuildings = new List<RegionAIBuilding>();
		
		protected override void OnEnable() {
			base.OnEnable();
			this.allianceButton.inputAction += this.HandleAllianceButtonAction;
			this.attackButton.inputAction += this.HandleAttackButtonAction;
			Client.ClientManager.client.OnAllianceUpdated += this.HandleAllianceUpdated;
		}
		protected override void OnDisable() {
			base.OnDisable();
			this.allianceButton.inputAction -= this.HandleAllianceButtonAction;
			this.attackButton.inputAction -= this.HandleAttackButtonAction;
			Client.ClientManager.client.OnAllianceUpdated -= this.HandleAllianceUpdated;
		}
		protected override void Start() {
			base.Start();
			// Enlarges the shared camera's distance, then runs the clamp again so the camera moves
			// out at once.
			this.isoCamera.distance *= 1.5f;
			this.isoCamera.RestrictCamera();
		}
		
		private void HandleAllianceUpdated() {
			if(Client.ClientManager.client.alliance._id == this.currentlyViewing._id) {
				this.Load(Client.ClientManager.client.alliance);
			}
		}
		private void Update() {
			if(this.currentlyViewing != null && this.currentlyViewing.Update()) {
				this.Refresh();
			}
		}
		
		private void Refresh() {
			if(this.currentlyViewing != null) {
				for(int i = 0; i < this.aiBuildings.Count; i++) {
					// Pairs AI buildings with victory entries by index; buildings past the end of
					// the list get 0.
					this.aiBuildings[i].SetPoints(this.currentlyViewing.victory.Count <= i ? 0 : this.currentlyViewing.victory[i]);
				}
			}
		}
		
		private void HandleAllianceButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
			if(action == InputElement.InputAction.CLICK) {
				if(this.currentlyViewing.IsEphemeral()) {
					GameWindow.gameWindow.SwapView<CreateAllianceWindow>("CreateAllianceWindow", delegate(CreateAllianceWindow window) {
				});
				} else {
					GameWindow.gameWindow.SwapView<AllianceWindow>("AllianceWindow", delegate(AllianceWindow window) {
						window.LoadAlliance(currentlyViewing);
					});
				}
			}
		}
		private void HandleAttackButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
			if(action == InputElement.InputAction.CLICK) {
				if(!String.IsNullOrEmpty(this.selectedId)) {
					// Copied to a local because DeselectBuilding clears selectedId right after,
					// and the callback reads only the copy.
					string target = this.selectedId;
					GameWindow.gameWindow.SwapView<AttackWindow>("AttackWindow", delegate(AttackWindow window) {
						window.Attack(target);
					});
				}
				this.DeselectBuilding();
			}
		}

		protected override void HandleIsoCameraAction(IsoCamera isoCamera, InputElement.InputAction action, IInput input, SubMapPosition mapPosition) {
			base.HandleIsoCameraAction(isoCamera, action, input, mapPosition);
			if(action == InputElement.InputAction.CLICK) {
				// A click on map tile (0,0) opens the alliance view, or alliance creation for an
				// ephemeral alliance, instead of selecting a building.
				if(mapPosition.mapZ == 0 && mapPosition.mapX == 0) {
					if(this.currentlyViewing.IsEphemeral()) {
						GameWindow.gameWindow.SwapView<CreateAllianceWindow>("CreateAllianceWindow", delegate(CreateAllianceWindow window) {
					});
					} else {
						AllianceWindow.viewing = this.currentlyViewing;
						GameWindow.gameWindow.SwapView<AllianceWindow>("AllianceWindow", delegate(AllianceWindow window) {
						
					});
					}
				} else {
					SelectBuilding(GetBuildingAt(mapPosition));
				}
			}
		}
		
		private void DeselectBuilding() {
			this.selectedId = String.Empty;
			this.menuPopup.Hide();
		}
		private void SelectBuilding(WorldBuilding outpostBuilding) {
			if(outpostBuilding == null) {
				this.DeselectBuilding();
				return;
			}
			this.selectedId = outpostBuilding._id;
			// The player's own building is never selectable. An NPC is selectable only when the
			// player views their own alliance, or has no alliance and views an ephemeral one.
			// Other players' buildings stay selected.
			if(selectedId == Client.ClientManager.client.Username) {
				this.selectedId = null;
			} else if(Client.Data.Outpost.IsNPC(this.selectedId)) {
				if(Client.ClientManager.client.IsInAlliance && this.currentlyViewing._id != Client.ClientManager.client.alliance._id) {
					this.selectedId = null;
				} else if(!Client.ClientManager.client.IsInAlliance && !this.currentlyViewing.IsEphemeral()) {
					this.selectedId = null;
				}
			}
			if(!String.IsNullOrEmpty(this.selectedId)) {
				this.menuPopup.Show();
			}
		}

		public void Load(Client.Data.Alliance viewAlliance) {
			this.currentlyViewing = viewAlliance;
			this.allianceLabel.text = viewAlliance.IsEphemeral() ? "CREATE ALLIANCE" : viewAlliance.name;
			
			// FindAll(true) makes a copy, so ForEach stays valid if RemoveBuilding takes entries
			// out of buildings.
			this.buildings.FindAll(building => true).ForEach(this.RemoveBuilding);
			this.aiBuildings.Clear();
			
			if(viewAlliance.IsEphemeral()) {
				// Replaces an ephemeral alliance's members with just the local user, which changes
				// the passed object, so the loop below places one player plot.
				viewAlliance.members = new Dictionary<string, AllianceMember>();
				viewAlliance.members.Add(Client.ClientManager.client.User.username, new AllianceMember());
			}
			
			// Seeding with the alliance seed makes the AI spacing the same on every load of that
			// alliance.
			System.Random random = new System.Random(viewAlliance.seed);
			
			MapSpiral spiral = this.GetOuterSprialStart();
			
			int row = 0;
			int outpostCount = 0;
			int step = 0;
			
			for(int i = 0;i < Codex.instance.aiNames.Count;i++) {
				// Next(2, 4) returns 2 or 3, so AI buildings sit two or three spiral steps apart,
				// beyond the tier-5 start.
				step = random.Next(2, 4);
				spiral.Step(step);
				row = spiral.row;
				
				RegionAIBuilding building = this.SpawnAt(SubMapPosition.FromMap(spiral.x, spiral.y), GetRandomAI(Codex.instance.aiNames[i], random.Next())) as RegionAIBuilding;
				building._id = Codex.instance.aiNames[i];
				this.aiBuildings.Add(building);
			}
			
			spiral = new MapSpiral();
			// Nine single steps from the centre give the first member plot, and later plots sit
			// every second step.
			for(int i = 0; i < 1 + 8; i++) {
				spiral.Step();
			}
			foreach(var member in viewAlliance.members) {
				// Pending members get an empty plot with an empty id, so selecting it shows no
				// menu.
				if(member.Value.status != "pending") {
					RegionPlayerBuilding building = this.SpawnAt(SubMapPosition.FromMap(spiral.x, spiral.y), "PlayerBuilding") as RegionPlayerBuilding;
					building._id = member.Key;
					building.usernameText.text = member.Key;
				} else {
					WorldBuilding building = this.SpawnAt(SubMapPosition.FromMap(spiral.x, spiral.y), "PlayerBuildingEmpty");
					building._id = string.Empty;
				}
				spiral.Step(2);
				outpostCount++;
			}
			// Pads the region to 20 plots; when there are more than 20 members, no empty plots are
			// added.
			for(; outpostCount < 20; outpostCount++) {
				WorldBuilding building = this.SpawnAt(SubMapPosition.FromMap(spiral.x, spiral.y), "PlayerBuildingEmpty");
				building._id = string.Empty;
				spiral.Step(2);
			}
			
			
			this.AddScenery(viewAlliance.seed);
			
			this.Refresh();
		}
		
		private MapSpiral GetOuterSprialStart() {
			MapSpiral spiral = new MapSpiral();
			// Steps one at a time until the spiral reaches tier 5, where AI buildings and free
			// outer positions begin.
			for(; spiral.tier < 5;) {
				spiral.Step();
			}
			return spiral;
		}
		
		
		private GameObject GetRandomAI(string name, int seed) {
			if(name.ToLower().Contains("bandits")) {
				return UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("World/AI_01")) as GameObject;
			} else if(name.ToLower().Contains("raiders")) {
				return UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("World/AI_02")) as GameObject;
			} else {
				return UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("World/AI_03")) as GameObject;
			}
		}
		
		private SubMapPosition GetFreeOuterPosition(int seed) {
			MapSpiral spiral = GetOuterSprialStart();
			
			// Jumps (seed % 80) × 4 steps, so seed 85 skips 20 steps, then walks single steps to
			// the first tile with no building.
			spiral.Step(((seed % 80) * 4));
			
			SubMapPosition position;
			int check = 0;
			do {
				spiral.Step();
				position = SubMapPosition.FromMap(spiral.x, spiral.y);
				check++;
			} while(GetBuildingAt(position) != null);
			
			return position;
		}
		
		private bool hasLoadedScenery = false;
		
		private void AddScenery(int seed) {
			// Runs once per window instance; later loads, even of another alliance with another
			// seed, keep the first scenery.
			if(this.hasLoadedScenery) {
				return;
			}
			this.hasLoadedScenery = true;
			System.Random random = new System.Random(seed);
			Noise noise = new Noise(seed, 0.6);
			
			int iter = 24;
			int min = 2;
			
			for(int x = 0; x < iter; x++) {
				for(int z = 0; z < iter; z++) {
					double n = noise.NoiseAt(x, z);
					// Next(0, 100) > 75 holds for 76 to 99, so about 24% of cells get scenery,
					// placed only where no building covers the tile.
					if(random.Next(0, 100) > 75) {
						// Shifts the 24 × 24 grid so it covers tiles -12 to 11 around the centre.
						SubMapPosition position = SubMapPosition.FromMap(x - iter / 2,  z - iter / 2);
						if(buildings.Find(building => building.position.Contains(position)) == null) {
							GameObject prefab = this.prefabs[random.Next() % this.prefabs.Length];
							prefab = UnityEngine.Object.Instantiate(prefab) as GameObject;
							prefab.transform.parent = this.transform;
							prefab.transform.localPosition = position.GetVector3();
						}
					}
				}
			}
		}
	}
}
