/*
 * Calls GlobalCameraInputHandler.UpdateNow once per frame, in LateUpdate.
 */
using UnityEngine;

public class OrderedCameraDispatcher : StaticScript {
	
	void LateUpdate() {
		GlobalCameraInputHandler.UpdateNow();
	}
}
