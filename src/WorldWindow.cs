/*
 * Shows the world map as a 3 by 3 block of eight-tile areas that follows the camera. The block is
 * filled with outposts from area data cached by Client.CacheManager, and that data is requested
 * from the server when missing or older than 300 seconds. LateUpdate compares the camera's centre
 * area with lastPosition, and only on a change does it scan, move the nine area displays, load
 * their buildings, update fog and remove buildings outside the block. Clicking a named outpost
 * selects it, the view button opens that alliance in the region view, and the find-match button
 * requests an opponent and opens the attack window.
 */
using System;
using UnityEngine;
using World;

public class WorldWindow : Windows.ISOWindow<WorldAreaBuilding> {
	public const int AreaWidth = 8;
	private const double Unload = 140d;
	
	public GameObject areaPrefab;
	
	public WorldAreaDisplay[] areas;
	
	/// <summary>
	/// Static, so every instance shares it. OnEnable sets it to tile (-10000, -10000), area (-1250,
	/// -1250), so the first LateUpdate after enabling rebuilds the block.
	/// </summary>
	private static TiledMap.SubMapPosition lastPosition;
	
	private GameObject eventMarker;
	
	public MenuPopup menuPopup;
	public InputElement viewButton;
	
	public string selectedId = string.Empty;

	/// <summary>
	/// Lets only one world scan request be in flight; scans asked for meanwhile are dropped, not
	/// queued.
	/// </summary>
	private bool isScanning = false;
	/// <summary>
	/// Set while an alliance is fetched for the view button, and cleared in OnAllianceLoaded.
	/// </summary>
	private bool isLoading = false;
	
	public InputElement findMatchButton;
	
	/// <summary>
	/// Sent with each find-match request and incremented afterwards, so each click asks for the
	/// next offset.
	/// </summary>
	public int findMatchOffset;
	
	protected override void Awake() {
		base.Awake();
		
		this.areas = new WorldAreaDisplay[9];
		for(int i = 0; i < areas.Length; i++) {
			GameObject areaObject = UnityEngine.Object.Instantiate(this.areaPrefab) as GameObject;
			WorldAreaDisplay area = areaObject.GetComponent<WorldAreaDisplay>();
			area.transform.parent = this.transform;
			this.areas[i] = area;
		}
		
		// Index 0 is the centre area, 1 to 4 are its edge neighbours and 5 to 8 are the corners;
		// LateUpdate and RefreshFog reach areas only through these offsets.
		this.areas[0].offsetX = 0;
		this.areas[0].offsetY = 0;
		
		this.areas[1].offsetX = 1;
		this.areas[1].offsetY = 0;
		
		this.areas[2].offsetX = 0;
		this.areas[2].offsetY = 1;
		
		this.areas[3].offsetX = -1;
		this.areas[3].offsetY = 0;
		
		this.areas[4].offsetX = 0;
		this.areas[4].offsetY = -1;
		
		this.areas[5].offsetX = 1;
		this.areas[5].offsetY = 1;
		
		this.areas[6].offsetX = -1;
		this.areas[6].offsetY = -1;
		
		this.areas[7].offsetX = -1;
		this.areas[7].offsetY = 1;
		
		this.areas[8].offsetX = 1;
		this.areas[8].offsetY = -1;
		
		// Passes tile coordinates; ScanArea converts them to an area index itself.
		if(Client.ClientManager.client.IsInAlliance) {
			this.ScanArea(Client.ClientManager.client.alliance.x, Client.ClientManager.client.alliance.y);
			this.isoCamera.MoveTo(Client.ClientManager.client.alliance.x, Client.ClientManager.client.alliance.y);
		} else {
			this.ScanArea(0, 0);
		}
	}
	
	private static Noise noise = new Noise(10);
	
	protected override void LateUpdate() {
		base.LateUpdate();
		Client.Data.WorldEvent worldEvent = Client.EventsManager.CurrentEvent();
		
		// The marker is placed when an event becomes current and removed once none is.
		if(worldEvent != null && this.eventMarker == null) {
			TiledMap.SubMapPosition eventPosition = TiledMap.SubMapPosition.FromMap(worldEvent.x, worldEvent.y);
			this.eventMarker = UnityEngine.Object.Instantiate(Resources.Load("World/EventMarker")) as GameObject;
			this.eventMarker.transform.parent = this.transform;
			this.eventMarker.transform.localPosition = eventPosition.GetVector3();
		} else if(worldEvent == null && this.eventMarker != null) {
			GameObject.Destroy(this.eventMarker);
			this.eventMarker = null;
		}
		
		TiledMap.SubMapPosition position = this.isoCamera.CameraMapCenter();
		// The work below runs only when the camera centre crosses into another area, for example
		// tile 7 to 8 in x (area 0 to 1).
		if(lastPosition != null && ToMajor(lastPosition.mapX) == ToMajor(position.mapX) && ToMajor(lastPosition.mapZ) == ToMajor(position.mapZ)) {
			return;
		}
		
		// The scan takes tile coordinates, after which position is rewritten to the centre's area
		// index for placing displays.
		ScanArea(position.mapX, position.mapZ);
		lastPosition = position;
		position = TiledMap.SubMapPosition.FromMap(ToMajor(position.mapX), ToMajor(position.mapZ));
		
		for(int i = 0; i < this.areas.Length; i++) {
			WorldAreaDisplay area = this.areas[i];
			Vector3 old = area.transform.localPosition;
			// A display's origin is its area index times AreaWidth in tiles, so centre area 2 with
			// offset -1 lands at tile 8.
			area.transform.localPosition = TiledMap.SubMapPosition.FromMap((position.mapX + area.offsetX) * AreaWidth, (position.mapZ + area.offsetY) * AreaWidth).GetVector3();
			// A shift of more than one unit means the display now covers another area; its Visual
			// child is created only the first time.
			if(Vector3.Distance(old, area.transform.localPosition) > 1) {
				double noiseValue = noise.NoiseAt(position.mapX + area.offsetX, position.mapZ + area.offsetY);
				if(area.transform.FindChild("Visual") == null) {
					GameObject visual = UnityEngine.Object.Instantiate(Resources.Load("WorldMap_Visual_01")) as GameObject;
					visual.transform.parent = area.transform;
					visual.transform.localPosition = Vector3.zero;
					visual.transform.name = "Visual";
				}
			}
			// Loads buildings for every area in the block from the cache; uncached areas are
			// skipped here and filled when their scan returns.
			LoadArea(position.mapX + area.offsetX, position.mapZ + area.offsetY);
		}
		RefreshFog();

		// Buildings outside the 3 by 3 block of areas around the centre area are removed, which
		// bounds how many stay alive.
		TiledMap.MapRectangle cameraRect = new TiledMap.MapRectangle((position - TiledMap.SubMapPosition.FromMap(1, 1)) * AreaWidth, (position + TiledMap.SubMapPosition.FromMap(2, 2)) * AreaWidth);

		// With centre area (2,3), buildings that do not intersect FromMap(1,2)*8 to FromMap(4,5)*8
		// are removed.
		this.buildings.FindAll(building => !building.position.Intersects(cameraRect)).ForEach(this.RemoveBuilding);
	}
	
	private void RefreshFog() {
		TiledMap.SubMapPosition cameraCenter = this.isoCamera.CameraMapCenter();
		int majorX = ToMajor(cameraCenter.mapX);
		int majorZ = ToMajor(cameraCenter.mapZ);
		for(int i = 0; i < this.areas.Length; i++) {
			WorldAreaDisplay area = this.areas[i];
			// Areas without cached data show fog, with flags for which of the eight neighbours
			// have data: left and right in x, below and above in z, then the four corners. Areas
			// with data hide their fog.
			if(!this.HasArea(majorX + area.offsetX, majorZ + area.offsetY)) {
				area.Show(
					this.HasArea(majorX + area.offsetX - 1, majorZ + area.offsetY),
					this.HasArea(majorX + area.offsetX + 1, majorZ + area.offsetY),
					this.HasArea(majorX + area.offsetX, majorZ + area.offsetY - 1),
					this.HasArea(majorX + area.offsetX, majorZ + area.offsetY + 1),
					
					this.HasArea(majorX + area.offsetX - 1, majorZ + area.offsetY - 1),
					this.HasArea(majorX + area.offsetX + 1, majorZ + area.offsetY - 1),
					this.HasArea(majorX + area.offsetX - 1, majorZ + area.offsetY + 1),
					this.HasArea(majorX + area.offsetX + 1, majorZ + area.offsetY + 1)
				);
			} else {
				area.Hide();
			}
		}
	}
	
	protected override void OnEnable() {
		base.OnEnable();
		this.viewButton.inputAction += this.HandleViewButtonAction;
		this.findMatchButton.clickAction += this.HandleFindMatchClick;
		lastPosition = TiledMap.SubMapPosition.FromMap(-10000, -10000);
	}
	
	protected override void OnDisable() {
		base.OnDisable();
		this.viewButton.inputAction -= this.HandleViewButtonAction;
		this.findMatchButton.clickAction -= this.HandleFindMatchClick;
	}
	
	private void HandleFindMatchClick(InputElement element, IInput input) {
		// The request is sent from the loading window's callback, and each click posts the current
		// offset and advances it.
		Windows.LoadingWindow.Show("Finding match..", delegate() {
			Client.ClientManager.client.Send<Client.FindMatchRequest>(new Client.FindMatchRequest(this.findMatchOffset++), delegate(Client.FindMatchRequest request, AuthWWW.Result result) {
		
				// An error or a missing match leaves the loading window showing a closing message.
				if(result.error != null || request.match == null) {
					Windows.LoadingWindow.SetCloseMessage("Could not find match");
				} else {
					Windows.LoadingWindow.Hide();
					if(request.match != null) {
						// The match is cached before the attack window opens.
						Client.CacheManager.SaveOutpost(request.match);
						Windows.GameWindow.gameWindow.ShowAttackWindow(request.match);
					}
				}
			});
		});
	}
	
	/// <summary>
	/// Tile to area index, with negative tiles floored: 7 gives 0, 8 gives 1, -1 and -8 give -1,
	/// -9 gives -2.
	/// </summary>
	private int ToMajor(int tile) {
		return Mathf.FloorToInt((float)tile / AreaWidth);
	}

	private void HandleViewButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.CLICK && input.IsConsideredClick()) {
			// isLoading blocks a second fetch until OnAllianceLoaded runs.
			if(!String.IsNullOrEmpty(this.selectedId) && !isLoading) {
				isLoading = true;
				Client.CacheManager.GetAlliance(this.selectedId, OnAllianceLoaded);
			}
		}
	}
	
	private Client.Data.WorldArea ScanArea(int x, int z) {
		// The cache is keyed by area index, so every tile in an area hits the same entry.
		Client.Data.WorldArea area = Client.CacheManager.GetWorldArea(ToMajor(x), ToMajor(z));
		if(area != null) {
			LoadArea(area);
			// Cached data is shown at once and is also requested again when older than 300
			// seconds.
			if(area.age < MongoDate.NowUTC.AddSeconds(-300)) {
				this.RefreshScan(x, z);
			}
			return area;
		} else {
			// With nothing cached, only a request is sent and null is returned, so callers treat
			// the tile as empty until the reply arrives.
			this.RefreshScan(x, z);
		}
		return null;
	}
	
	private void RefreshScan(int x, int z) {
		if(this.isScanning) {
			return;
		}
		this.isScanning = true;
		Client.ClientManager.client.Send<Client.WorldScanRequest>(new Client.WorldScanRequest(x, z), OnScanComplete);
	}
	
	private void OnScanComplete(Client.WorldScanRequest request, AuthWWW.Result result) {
		// Cleared before the result is checked, so a failed scan does not block later ones.
		this.isScanning = false;
		
		if(result.error == null) {
			Client.Data.WorldArea area;
			if(request.area != null) {
				area = request.area;
			} else {
				// An empty reply is cached as an empty area at the requested area index, so
				// HasArea counts it and its fog is dropped.
				area = new Client.Data.WorldArea();
				area.x = ToMajor(request.x);
				area.y = ToMajor(request.y);
			}
			Client.CacheManager.Save(area);
			LoadArea(area);
		}
	}
	
	private bool HasArea(int x, int z) {
		return !(Client.CacheManager.GetWorldArea(x, z) == null);
	}
	
	private void LoadArea(int x, int z) {
		Client.Data.WorldArea area = Client.CacheManager.GetWorldArea(x, z);
		if(area != null) {
			LoadArea(area);
		}
	}

	private void LoadArea(Client.Data.WorldArea info) {
		foreach(Client.Data.WorldArea.WorldAreaInfo outpost in info.GetAll()) {
			// Outposts with no name or a reserved name are not drawn.
			if(string.IsNullOrEmpty(outpost.name) == false && Client.Data.Outpost.IsReserved(outpost.name) == false) {
				TiledMap.SubMapPosition position = TiledMap.SubMapPosition.FromMap(outpost.x, outpost.y);
				World.WorldAreaBuilding currentBuilding = GetBuildingAt(position);
				// Replacing any building already on the tile keeps one building per tile when an
				// area is loaded again.
				if(currentBuilding != null) {
					this.RemoveBuilding(currentBuilding);
				}
				
				GameObject buildingObject = UnityEngine.Object.Instantiate(Resources.Load("World/WorldBuilding")) as GameObject;
				WorldAreaBuilding building = buildingObject.GetComponent<WorldAreaBuilding>();
				// Each outpost covers a one-tile rectangle, and its object is placed at the
				// rectangle centre minus half a tile.
				building.position = new TiledMap.MapRectangle(position, position + TiledMap.SubMapPosition.One);
				building.transform.localPosition = (building.position.center - TiledMap.SubMapPosition.Half).GetVector3();
				building.nameText.text = outpost.name;
				building.positionText.text = "X:" + outpost.x + " Y:" + outpost.y;
				this.AddBuilding(building);
			}
		}
		// Fog is recomputed because this area now counts as loaded.
		this.RefreshFog();
	}

	protected override void HandleIsoCameraAction(IsoCamera isoCamera, InputElement.InputAction action, IInput input, TiledMap.SubMapPosition mapPosition) {
		base.HandleIsoCameraAction(isoCamera, action, input, mapPosition);
		
		bool deselectAlliance = false;
		
		if(action == InputElement.InputAction.CLICK && input.IsConsideredClick()) {
			// May send a scan request, but the selection uses only data already cached.
			Client.Data.WorldArea area = this.ScanArea(mapPosition.mapX, mapPosition.mapZ);
			if(area != null) {
				string id = area.Get(mapPosition.mapX, mapPosition.mapZ);
				if(!string.IsNullOrEmpty(id) && !Client.Data.Outpost.IsReserved(id)) {
					Debug.LogWarning("We need to check the timings on this to ensure you cant select it twice etc");
					SelectAlliance(id);
				} else {
					Client.Data.WorldEvent worldEvent = Client.EventsManager.CurrentEvent();
					// When no outpost is on the tile, clicking the current event's tile opens the
					// event view.
					if(worldEvent != null && worldEvent.x == mapPosition.mapX && worldEvent.y == mapPosition.mapZ) {
						Windows.GameWindow.gameWindow.SwapView<Windows.EventWindow>("EventWindow", (newWindow) => {});
					} else {
						deselectAlliance = true;
					}
				}
			} else {
				deselectAlliance = true;
			}
		} else if(action == InputElement.InputAction.CLICK) {
			deselectAlliance = true;
		}
		
		if(deselectAlliance) {
			this.DeselectAlliance();
		}
	}
	private void OnAllianceLoaded(Client.Data.Alliance alliance) {
		Windows.GameWindow.gameWindow.ShowRegionView(alliance);
		// Cleared after the region view opens, so the view button works again.
		this.isLoading = false;
		this.DeselectAlliance();
	}
	
	private void DeselectAlliance() {
		this.selectedId = string.Empty;
		this.menuPopup.Hide();
	}
	private void SelectAlliance(string id) {
		if(string.IsNullOrEmpty(id)) {
			this.DeselectAlliance();
			return;
		}
		this.selectedId = id;
		if(!string.IsNullOrEmpty(this.selectedId)) {
			this.menuPopup.Show();
		}
	}
}
