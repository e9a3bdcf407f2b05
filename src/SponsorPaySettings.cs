using UnityEngine;

[System.Serializable]
public class SponsorPaySettings
{
	public string appId;
	public string securityToken;
	
	/// <summary>
	/// Fails if either appId or securityToken is null or empty.
	/// </summary>
	public bool IsValid()
	{
        // There must be a SecurityToken for sponsorpay to initialize
		return !string.IsNullOrEmpty (appId) && !string.IsNullOrEmpty (securityToken);
	}
}
