// Stand-in for the Unity engine's LayerMask: the project's layer names get numbers from 8 up as they are asked for.
using System.Collections.Generic;

namespace UnityEngine {
	public struct LayerMask {
		static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public static int NameToLayer(string layerName) {
			if (!layers.Contains(layerName)) layers.Add(layerName);
			return layers.IndexOf(layerName);
		}
	}
}
