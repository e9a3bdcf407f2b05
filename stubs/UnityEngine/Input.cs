// Stand-in for the Unity engine's Input: there are no input devices here, so the mouse stays at the corner and there are no joysticks.
namespace UnityEngine {
	public static class Input {
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static string[] GetJoystickNames() {
			return new string[0];
		}

		public static void ResetInputAxes() {
		}
	}
}
