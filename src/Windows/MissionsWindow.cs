using System;
using System.Collections.Generic;
using Client;
using Client.Data;
using MissionsWindow;

namespace Windows {

    /// <summary>
    /// Fills the mission slots in dictionary enumeration order. Missions beyond the number of slots
    /// are counted but not shown.
    /// </summary>
    public class MissionsWindow : BaseWindow {
        public List<global::MissionsWindow.MissionDisplay> missionDisplay;

        public override void Refresh() {
            base.Refresh();

            // Start by displaying all the missions (regardless of if they are incomplete).
            int next = 0;
            // Go throguh all missions
            foreach (KeyValuePair<string, Mission> entry in ClientManager.client.outpost.missions) {
                if (next < missionDisplay.Count) {
                    missionDisplay[next].Set(entry.Key, entry.Value);
                }
                next++;
            }
        }

    }
}
