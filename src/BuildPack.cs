/*
 * Serializable per-build configuration holding identity and version fields plus settings for each
 * ad, analytics and push service, most of them split by store platform. For every service with
 * platform variants, the unsuffixed property returns the Android instance, so callers reading it
 * get Android values on Amazon builds too.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BuildPack
{
	public string gameName;
	public string name;
	public string version;
	/// <summary>
	/// Integer build number kept apart from the version string.
	/// </summary>
	public int bundleVersion;
	public string GCMSenderId;
    public string androidPublicKey;
	public string projectKey;
	public string ouyaDevId;
	
	public PlayhavenSettings playhaven;
	public UrbanAirShipSettings urbanAirship;
	
	public TapJoySettings tapjoyAndroid;

    public TapJoySettings tapjoyAmazon;
	
	public TapJoySettings tapjoyIOS;
	
	/// <summary>
	/// The iOS instance is reachable only through tapjoyIOS, not through this property.
	/// </summary>
	public TapJoySettings tapjoy {
		get {
			// Android and Amazon are the same...
			return tapjoyAndroid;
		}
	}
	
	public FAADSettings faad;
	
	public ChartboostSettings chartboostAmazon;
	
	public ChartboostSettings chartboostAndroid;
	
	public ChartboostSettings chartboostIOS;
	
	public ChartboostSettings chartboost {
		get {
			// Android and Amazon are the same...
			return chartboostAndroid;
		}
	}
	
	public FlurrySettings flurryAmazon;
	public FlurrySettings flurryAndroid;
	public FlurrySettings flurryIOS;
	
	public FlurrySettings flurry {
		get {
			// Android and Amazon are the same...
			return flurryAndroid;
		}
	}
	
	public SponsorPaySettings sponsorPayAmazon;
	public SponsorPaySettings sponsorPayAndroid;
	public SponsorPaySettings sponsorPayIOS;
	
	public SponsorPaySettings sponsorPay {
		get {
			// Android and Amazon are the same...
			return sponsorPayAndroid;
		}
	}
	
	public VungleSettings vungleAmazon;
	public VungleSettings vungleAndroid;
	public VungleSettings vungleIOS;
	
	public VungleSettings vungle {
		get {
			// Android and Amazon are the same...
			return vungleAndroid;
		}
	}
	
	public AdColonySettings adColonyAmazon;
	public AdColonySettings adColonyAndroid;
	public AdColonySettings adColonyIOS;
	
	public AdColonySettings adColony {
		get {
			// Android and Amazon are the same...
			return adColonyAndroid;
		}
	}
	
	public FacebookSettings facebook;
	public GamenetSettings gamenet;
	
	/// <summary>
	/// Hidden from the Inspector, but as a public field Unity still serializes it with the pack.
	/// </summary>
	[HideInInspector]
	public List<TextureSetting> textures;
}
