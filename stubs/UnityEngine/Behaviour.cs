// Stand-in for the Unity engine's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine {
	/// <summary>
	/// Setting enabled runs OnEnable or OnDisable while its GameObject is active.
	/// </summary>
	public class Behaviour : Component {
		bool _enabled = true;
		internal bool awoken;
		internal bool running;

		public bool enabled {
			get { return _enabled; }
			set {
				_enabled = value;
				if (awoken && !destroyed && gameObject.activeInHierarchy) Enable(value);
			}
		}

		public bool isActiveAndEnabled { get { return running; } }

		internal void Enable(bool on) {
			if (running == on) return;
			running = on;
			if (on) EngineLoop.Register(this);
			Messages.Send(this, on ? "OnEnable" : "OnDisable");
		}
	}
}
