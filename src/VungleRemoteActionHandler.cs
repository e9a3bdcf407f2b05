/*
 * While enabled, answers every remote action by starting a coroutine that only waits 0.1 seconds;
 * OnDisable removes the subscription.
 */
using UnityEngine;
using System.Collections;

public class VungleRemoteActionHandler : StaticScript {
	
	
	void OnEnable() {
		RemoteActionManager.onRemoteAction += HandleRemoteActionManageronRemoteAction;
	}

	void HandleRemoteActionManageronRemoteAction (RemoteAction action)
	{
		StartCoroutine(Delay(action));
	}
	
	
	void OnDisable() {
		RemoteActionManager.onRemoteAction -= HandleRemoteActionManageronRemoteAction;
	}
	
	private IEnumerator Delay(RemoteAction action) {
		yield return new WaitForSeconds(.1f);
	}
}
