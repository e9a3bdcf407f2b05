/*
 * Holds the AdColony app ID and zone list; validity needs an ID and at least one zone.
 */
using UnityEngine;

[System.Serializable]
public class AdColonySettings
{
	public string appId;
	public string[] zones;
	
	public bool IsValid()
	{
		return !string.IsNullOrEmpty (appId) && zones.Length > 0;
	}
}
