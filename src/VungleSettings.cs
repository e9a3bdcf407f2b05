/*
 * Holds the Vungle app ID, which is valid only when non-empty.
 */
using UnityEngine;

[System.Serializable]
public class VungleSettings
{
	public string appId;
	
	public bool IsValid()
	{
		return !string.IsNullOrEmpty (appId);
	}
}
