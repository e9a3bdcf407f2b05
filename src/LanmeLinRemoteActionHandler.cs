/*
 * Subscribes to remote actions while enabled and, for actions of type "internal", opens the gold
 * or elite shop window according to the payload; other actions are ignored.
 */
using UnityEngine;
using Windows;

public class LanmeLinRemoteActionHandler : StaticScript
{
	private void OnEnable()
	{
		RemoteActionManager.onRemoteAction += HandleRemoteAction;
	}

	private void OnDisable()
	{
		RemoteActionManager.onRemoteAction -= HandleRemoteAction;
	}
	
	private void HandleRemoteAction(RemoteAction action)
	{
		if (action.type == "internal" && action.payload == "gold")
		{
			GameWindow.gameWindow.ShowShopGoldWindow();
		}
		else if (action.type == "internal" && action.payload == "elite")
		{
			GameWindow.gameWindow.ShowShopEliteWindow();
		}
	}
}
