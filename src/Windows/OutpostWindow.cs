/*
 * Pans the isometric camera on every input. On a click that ends on the map, it opens the info
 * window for the building under that point.
 */
using UnityEngine;

namespace Windows{
	public class OutpostWindow : Window{
	
		public IsoCamera isoCamera;
		public InputElement profileButton;

		protected void OnEnable(){
			isoCamera.onInputAction += HandleIsoCameraAction;

		}
		
		protected void OnDisable(){
			isoCamera.onInputAction -= HandleIsoCameraAction;
		}

		public void FocusOnBuilding(Client.Data.Building.Type buildingType){
			
		}

		protected void HandleIsoCameraAction(IsoCamera isoCamera, InputElement.InputAction action, IInput input, TiledMap.SubMapPosition mapPosition){
			isoCamera.MoveToInputPosition(input);

			if(action == InputElement.InputAction.End && input.IsConsideredClick()){
				// The ray starts 10 units below the tapped point and points up, so it hits
				// colliders above the point. RaycastAll results are unordered, so the first
				// BuildingSelection found wins.
				Ray ray = new Ray(mapPosition.GetVector3() + Vector3.down * 10, Vector3.up);
				RaycastHit[] hits = Physics.RaycastAll(ray);
				foreach(RaycastHit hit in hits){
					BuildingSelection bSelection = hit.collider.GetComponent<BuildingSelection>();
					if(bSelection != null){
						AudioSource.PlayClipAtPoint(Resources.Load("Sound_UI_Building") as AudioClip, Vector3.zero);
						GameWindow.gameWindow.ShowBuildingInfoWindow(bSelection.buildingType);
						break;
					}
				}
			}
		}
	}
}
