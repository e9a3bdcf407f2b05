/*
 * While enabled, listens for remote actions and opens the matching Tapjoy view: offers, display ad
 * or full-screen ad by type; other types are ignored.
 */
using UnityEngine;

public class TapjoyRemoteActionHandler : StaticScript {
	
	
	void OnEnable() {
		RemoteActionManager.onRemoteAction += HandleRemoteActionManageronRemoteAction;
	}

	void HandleRemoteActionManageronRemoteAction (RemoteAction action)
	{
		if (action.type == "tapjoy") {
			TapjoyPlugin.ShowOffers ();
		} else if (action.type == "tapjoydisplay") {
			TapjoyPlugin.ShowDisplayAd ();
		} else if (action.type == "tapjoyfull") {
			TapjoyPlugin.ShowFullScreenAd ();
		}
	}
	
	
	/// <summary>
	/// Unsubscribing keeps the static event from calling a disabled handler.
	/// </summary>
	void OnDisable() {
		RemoteActionManager.onRemoteAction -= HandleRemoteActionManageronRemoteAction;
	}
	
}
