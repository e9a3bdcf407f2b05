/*
 * Declares a world building that holds a text mesh for a username.
 */
using UnityEngine;

namespace World {
    public class RegionPlayerBuilding : WorldBuilding {

        public TextMesh usernameText;
    }
}
