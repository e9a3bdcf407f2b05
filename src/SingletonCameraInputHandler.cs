/*
 * Keeps one live CameraInputHandler, either rejecting a newcomer or replacing the old one
 * according to removePrevious, and applies a static on/off flag to whichever is current.
 */
using UnityEngine;

public class SingletonCameraInputHandler : CameraInputHandler {
	
 	public static SingletonCameraInputHandler instance;
	
	public bool removePrevious = true;
	
	private static bool mouseEnabled = true;

	public static bool isEnabled() {
		return mouseEnabled;
	}
	
	public static void SetEnabled(bool on) {
		mouseEnabled = on;
		if(instance) {
			instance.enabled = isEnabled();
		}
	}
	
	protected override void Awake () {
		base.Awake();
		
		// A rejected newcomer destroys its whole GameObject; OnDestroy then leaves instance
		// untouched, since instance is not this.
		if(instance != null && removePrevious == false) {
            GameObject.Destroy(gameObject);
			return;
		}else{
			if (instance != null)
	            GameObject.Destroy(instance.gameObject);
	        instance = this;
	        enabled = isEnabled();
		}
	}
	
	protected override void OnDestroy () {
        base.OnDestroy();
		if(instance == this) {
			instance = null;
		}
	}
}
