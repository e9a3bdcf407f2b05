using UnityEngine;

/// <summary>
/// Default URL remote action handler.
/// </summary>
public class DefaultURLRemoteActionHandler : StaticScript
{
	void OnEnable() 
	{
		RemoteActionManager.onRemoteAction += HandleRemoteActionManageronRemoteAction;
	}

	void HandleRemoteActionManageronRemoteAction (RemoteAction action)
	{
		if(action.type == "web")
		{
			#if UNITY_ANDROID
			EtceteraAndroid.showWebView(action.payload);
			#endif
		}
		else if(action.type == "external")
		{
			Application.OpenURL(action.payload);
		}
		else if(action.type == "background")
		{
            AuthWWW www = new AuthWWW(action.payload, GameSettings.instance.buildSettings.projectKey);

            www.Send(result => {
            });
		}
	}
	void OnDisable() 
	{
		RemoteActionManager.onRemoteAction -= HandleRemoteActionManageronRemoteAction;
	}
}
