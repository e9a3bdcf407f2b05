// Stand-in for the Unity engine's ContextMenu attribute; there is no editor here.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class ContextMenu : Attribute {
		public readonly string menuItem;

		public ContextMenu(string itemName) {
			menuItem = itemName;
		}
	}
}
