// Stand-in for the Unity engine's ExecuteInEditMode attribute; there is no editor here.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {
	}
}
