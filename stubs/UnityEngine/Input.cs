// Stand-in for the Unity engine's Input: the device is whoever plays the user (a test, or the host). They move the
// mouse and press or release its button with Input.SetMouse(position, pressed), and put fingers on the screen with
// Input.SetTouches(touches), each touch with its phase; a finger not given is off the screen. A button going down or
// up, and a touch's phase, is reported for the one frame that follows, as the engine reports an edge: after it a
// finger still on the screen is Stationary, and one Ended or Canceled is gone. There are no joysticks.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static Vector3 mouse;
		static bool buttonHeld;
		static int pressFrame = -1;
		static Touch[] fingers = new Touch[0];
		static int touchFrame = -1;

		public static Vector3 mousePosition { get { return mouse; } }

		/// <summary>
		/// The mouse has button 0 alone.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return button == 0 && buttonHeld && Time.frameCount == pressFrame;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && !buttonHeld && Time.frameCount == pressFrame;
		}

		public static Touch[] touches {
			get {
				var list = new List<Touch>();
				foreach (var touch in fingers) {
					var t = touch;
					if (Time.frameCount != touchFrame) {
						if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
						t.phase = TouchPhase.Stationary;
					}
					list.Add(t);
				}
				return list.ToArray();
			}
		}

		/// <summary>
		/// The host's side (not part of Unity's API): where the mouse is, and whether its button is down, from the next
		/// frame on.
		/// </summary>
		public static void SetMouse(Vector3 position, bool pressed) {
			mouse = position;
			if (pressed != buttonHeld) {
				buttonHeld = pressed;
				pressFrame = Time.frameCount + 1;
			}
		}

		/// <summary>
		/// The host's side (not part of Unity's API): the fingers on the screen from the next frame on.
		/// </summary>
		public static void SetTouches(params Touch[] touches) {
			fingers = touches;
			touchFrame = Time.frameCount + 1;
		}

		public static string[] GetJoystickNames() {
			return new string[0];
		}

		public static void ResetInputAxes() {
		}
	}
}
