/*
 * Base for isometric map windows. It keeps a list of buildings of type T parented under the window
 * and pans the camera on any input. Awake turns one floor tile into nine, and LateUpdate places
 * them in a 3x3 grid around the camera centre each frame. The spiral helpers convert between map
 * coordinates and a spiral index by stepping out from the origin.
 */
using UnityEngine;
using System.Collections.Generic;

using TiledMap;
using Client.Data;
using World;

namespace Windows{
	public class ISOWindow<T> : Window where T : World.WorldBuilding{

		public IsoCamera isoCamera;

		public List<T> buildings = new List<T> ();

		public GameObject[] floorTiles;
		
		protected virtual void Awake(){
			// Only the first inspector-assigned tile is kept. The array is rebuilt as that tile
			// plus eight clones, each copied from the previous one and parented under this window.
			GameObject prefab = floorTiles [0];
			floorTiles = new GameObject[9];
			floorTiles [0] = prefab;
			for(int i = 1; i < floorTiles.Length; i++){
				prefab = Instantiate(prefab) as GameObject;
				prefab.name = "Floor";
				prefab.transform.parent = transform;
				floorTiles[i] = prefab;
			}
		}
		
		protected virtual void OnEnable(){
			isoCamera.onInputAction += HandleIsoCameraAction;
		}
		
		protected virtual void OnDisable(){
			isoCamera.onInputAction -= HandleIsoCameraAction;
		}
		
		protected virtual void HandleIsoCameraAction(IsoCamera isoCamera, InputElement.InputAction action, IInput input, SubMapPosition mapPosition){
			isoCamera.MoveToInputPosition(input);
		}
		
		protected MapSpiral GetIndex(int x, int z){
			MapSpiral spiral = new MapSpiral();
			// Walks the spiral until its coordinates match. If no match is found within 10,000,000
			// steps, it returns the spiral where it stopped.
			while((x != spiral.x || z != spiral.y) && spiral.index < 10000000){
				spiral.Step();
			}
			return spiral;
		}
		
		protected MapSpiral GetPosition(int index){
			MapSpiral spiral = new MapSpiral ();
			while(spiral.index < index){
				spiral.Step();
			}
			return spiral;
		}
		
		void UpdateFloorTiles(){
			SubMapPosition pos = isoCamera.CameraMapCenter();
			
			// Integer division truncates toward zero before multiplying, so mapX 47 snaps to 40
			// and -7 snaps to 0.
			int px = (pos.mapX / 20) * 20;
			int pz = (pos.mapZ / 20) * 20;
			
			floorTiles[0].transform.localPosition = SubMapPosition.FromMap(px, pz).GetVector3();
			floorTiles[1].transform.localPosition = SubMapPosition.FromMap(px+20, pz).GetVector3();
			floorTiles[2].transform.localPosition = SubMapPosition.FromMap(px-20, pz).GetVector3();
			floorTiles[3].transform.localPosition = SubMapPosition.FromMap(px, pz+20).GetVector3();
			floorTiles[4].transform.localPosition = SubMapPosition.FromMap(px, pz-20).GetVector3();
			floorTiles[5].transform.localPosition = SubMapPosition.FromMap(px-20, pz-20).GetVector3();
			floorTiles[6].transform.localPosition = SubMapPosition.FromMap(px+20, pz-20).GetVector3();
			floorTiles[7].transform.localPosition = SubMapPosition.FromMap(px+20, pz+20).GetVector3();
			floorTiles[8].transform.localPosition = SubMapPosition.FromMap(px-20, pz+20).GetVector3();
		}
		
		protected virtual void LateUpdate(){
			UpdateFloorTiles();
		}
		
		protected void RemoveBuilding (T building) {
			// Destroy takes effect at the end of the frame, so the component is still valid when
			// it is removed from the list.
			Destroy (building.gameObject);
			buildings.Remove(building);
		}
		
		public T GetBuildingAt(SubMapPosition position){
			// Returns the first building whose rectangle contains the position, or null if none
			// does.
			return buildings.Find(building => {return building.position.Contains(position);});
		}
		
		protected void AddBuilding (T building) {
			building.transform.parent = transform;
			buildings.Add(building);
		}
		
		protected T SpawnAt (SubMapPosition position, GameObject go) {
			T worldBuilding = go.GetComponent<T>();
			worldBuilding.position = new MapRectangle (position, position+SubMapPosition.One);
			worldBuilding.transform.localPosition = worldBuilding.position.bottomLeft.GetVector3();
			AddBuilding(worldBuilding);
			return worldBuilding;
		}
		
		protected T SpawnAt (SubMapPosition position, string type) {
			return SpawnAt(position, Instantiate(Resources.Load("World/" + type)) as GameObject);
		}
	}

}
