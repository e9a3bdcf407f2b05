// Stand-in for the Unity engine's HideInInspector attribute; there is no editor here.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}
}
