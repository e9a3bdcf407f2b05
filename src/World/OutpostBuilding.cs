/*
 * Outpost building in the world that shows one child model per level reached. It snaps its map
 * position from its local position, gathers children named by level, and turns them on or off
 * whenever the building's level changes.
 */
using UnityEngine;
using Client.Data;
using System.Collections.Generic;

namespace World {
    public class OutpostBuilding : WorldBuilding {
        public Client.Data.Building.Type buildingType;

        public int level {
            get {
                // Reads the building from the client's outpost on every access.
                return Client.ClientManager.client.outpost.GetBuilding(buildingType).level;
            }
        }

        List<GameObject> levels = new List<GameObject>();

        private int _level;

        void Awake() {
            // calculate spot
            TiledMap.SubMapPosition pos = TiledMap.SubMapPosition.FromVector3(transform.localPosition);
            // Converts the position to map coordinates and back, so the building sits on the start
            // of its map cell and covers one cell.
            pos = TiledMap.SubMapPosition.FromMap(pos.mapX, pos.mapZ);
            position = new TiledMap.MapRectangle(pos, pos + TiledMap.SubMapPosition.One);

            _level = -1;
            UpdateDisplay();
            
            // Covers the numbers 0 to 10 and keeps only the children that exist, so a list index
            // matches the name's number only if no earlier child is missing.
            for(int i = 0;i<=10;i++) {
                Transform subTransform = transform.FindChild("Level_" + i.ToString().ZeroPadLeft(2));
                if(subTransform != null) {
                    levels.Add(subTransform.gameObject);
                }
            }
        }

        void UpdateDisplay() {
            for(int i = 0;i<levels.Count;i++) {
                // Models at indices below the level are shown; at level 2, indices 0 and 1 are on.
                levels[i].gameObject.SetActive(i < level);
            }
        }

        void Update() {
            // The models are switched only when the level changes.
            if(_level != level) {
                _level = level;
                UpdateDisplay();
            }
        }

        override protected void OnDrawGizmos() {
            // calc spot
            TiledMap.SubMapPosition pos = TiledMap.SubMapPosition.FromVector3(transform.localPosition);
            pos = TiledMap.SubMapPosition.FromMap(pos.mapX, pos.mapZ);
            // Done again here so the gizmo shows the snapped position in the editor.
            position = new TiledMap.MapRectangle(pos, pos + TiledMap.SubMapPosition.One);

            base.OnDrawGizmos();
        }
    }
}
