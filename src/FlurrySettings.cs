/*
 * Holds the Flurry app key, which is valid only when non-empty.
 */
using UnityEngine;

[System.Serializable]
public class FlurrySettings
{
	public string appKey;
	
	public bool IsValid()
	{
		return !string.IsNullOrEmpty(appKey);
	}
}
