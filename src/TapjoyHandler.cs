/*
 * Creates a single handler object that configures the Tapjoy plugin, receives its callbacks by
 * GameObject name and relays them as static events. Start names the object before registering it
 * as the callback target, then connects, sets the user ID, registers an alert handler and spawns
 * the remote-action handler. Awarded points are spent at once, and the spend callback reports them
 * through onCurrencyEarnedEvent. When a game ID is configured, CheckForCurrency fetches currency
 * from a server and parses the reply instead of querying the plugin.
 */
using System;
using UnityEngine;
using System.Collections;

// Handles the setup and initial message handling of Tapjoy Android plugin
public class TapjoyHandler : StaticScript {
	
	public static TapjoyHandler instance;
	
	// Event fired when currency has been earned
	public delegate void TapjoyCurrencyEarnedEvent(string currencyID, int amount);
	public static event TapjoyCurrencyEarnedEvent onCurrencyEarnedEvent;
	public static event Action onVideoAvailable;
	public static event Action onVideoNotAvailable;
	public static event Action onVideoStarted;
	public static event Action onVideoFinished;
	
	/// <summary>
	/// Stays -1 until Start reads it from settings; CheckForCurrency uses -1 to choose the plugin
	/// query over the server request.
	/// </summary>
	private int gameId = -1;
	private string userId = string.Empty;
	public bool hasTriggeredInitialCheck;
	
	/// <summary>
	/// Initialise the handler.
	/// </summary>
	public static void Init() {
		// Repeated calls reuse the existing instance, so Init creates only one handler object.
		if (instance == null) {
			instance = new GameObject().AddComponent<TapjoyHandler>();
		}
	}
	
	private void Start() {
		// Must match the name passed to SetCallbackHandler below, because the plugin addresses its
		// callbacks to this GameObject name.
		name = "TapjoyHandler";
		
		// Required for logging output from Tapjoy libraries
		if(Application.platform == RuntimePlatform.Android)
			AndroidJNI.AttachCurrentThread();
		TapjoyPlugin.EnableLogging(true);
		
		// Sets the name of the Unity GameObject to receive callback messages from the Tapjoy plugin.
		TapjoyPlugin.SetCallbackHandler("TapjoyHandler");
		
		gameId = GameSettings.instance.buildSettings.tapjoy.gameId; 
		
		// Connects to the Tapjoy server.
		TapjoyPlugin.RequestTapjoyConnect(GameSettings.instance.buildSettings.tapjoy.applicationId, GameSettings.instance.buildSettings.tapjoy.secretKey);
		Debug.Log("GameSettings.instance.userId:"+GameSettings.instance.userId);
		userId = GameSettings.instance.userId;
		// Sets an ID for the user.
		TapjoyPlugin.SetUserID(userId);
		
		Alerts.AddHandler("tapjoy", new AlertHandlerTapjoy());
		
		new GameObject("TapjoyRemoteActionHandler").AddComponent<TapjoyRemoteActionHandler>();
		
	}
	
	/// <summary>
	/// Handles a successful connection.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	public void TapjoyConnectSuccess(string message) {
	}
	
	public void TapjoyConnectFail(string message) {
	}
	
	public void TapPointsLoaded(string message) {
	}
	
	public void TapPointsLoadedError(string message) {
	}
	
	/// <summary>
	/// Amount of a spend in progress; a nonzero value blocks further spends in TapPointsAwarded
	/// until TapPointsSpent resets it to 0.
	/// </summary>
	private int spendAmount;
	public void TapPointsSpent(string message) {
		// fire currency earned event
		if (onCurrencyEarnedEvent != null) {
			// Reports the spent amount with "-" as currency ID, so converted tap points reach
			// listeners as earned currency.
			onCurrencyEarnedEvent("-", spendAmount);
		}
		spendAmount = 0;
	}
	
	public void TapPointsSpendError(string message) {
	}
	
	// Currency has been earned for a user.
	public void TapPointsAwarded(string message) {
        int pts = 0;
        pts = TapjoyPlugin.QueryTapPoints();
        // Example: a query returning 50 with no spend pending stores 50 and spends it; another
        // award before TapPointsSpent is ignored.
        if (pts > 0 && spendAmount == 0) {
            spendAmount = pts;
            TapjoyPlugin.SpendTapPoints(pts);
        }
	}
	
	public void TapPointsAwardError(string message) {
	}
	
	
	// Currency Notifications 
	public void CurrencyEarned(string message){
		TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();
		// An empty message is passed because TapPointsAwarded does not read its argument.
		TapPointsAwarded("");
	}
	
	public void FullScreenAdLoaded(string message) {
		if (onVideoAvailable != null) {
			onVideoAvailable();
		}
	}

	public void FullScreenAdError(string message) {
		if (onVideoNotAvailable != null) {
			onVideoNotAvailable();
		}
	}
	
	public void DailyRewardAdLoaded(string message) {
	}

	public void DailyRewardAdError(string message) {
	}

	public void DisplayAdLoaded(string message) {
		// A loaded display ad is shown immediately.
		TapjoyPlugin.ShowDisplayAd();
	}

	public void DisplayAdError(string message) {
	}
	
	public void VideoAdStart(string message) {
		if (onVideoStarted != null) {
			onVideoStarted();
		}
	}

	public void VideoAdError(string message) {
	}
	
	public void VideoAdComplete(string message) {
		if (onVideoFinished != null) {
			onVideoFinished();
		}
	}
	
	/// <summary>
	/// Each request method returns true whatever the plugin does; the outcome arrives later through
	/// the FullScreenAd callbacks.
	/// </summary>
	public bool GetFullScreenAd() {
		TapjoyPlugin.GetFullScreenAd();
		return true;
	}
 
	public bool GetFullScreenAdWithCurrencyID(string currencyID) {
		TapjoyPlugin.GetFullScreenAdWithCurrencyID(currencyID);
		return true;
	}
 
	public bool ShowFullScreenAd() {
		TapjoyPlugin.ShowFullScreenAd();
		return true;
	}
	
	public void TriggerInitialCheck() {
		if (!hasTriggeredInitialCheck) {
			// Goes straight to the server coroutine without CheckForCurrency's gameId check; the
			// flag limits this to the first call.
			StartCoroutine(CheckForCurrencyServer(0));
			hasTriggeredInitialCheck = true;
		}
	}
	
	
	
	void OnApplicationPause(bool isPause) {
		if (!isPause) {
			// Resuming from pause rechecks currency with no delay.
			CheckForCurrency(0);
		}
	}
	
	public void CheckForCurrency(float delay) {
		if (gameId == -1) {
			TapjoyPlugin.GetTapPoints();
		} else {
			StartCoroutine(CheckForCurrencyServer(delay));
		}
	}
	private IEnumerator CheckForCurrencyServer(float delay) {
		Debug.Log("TH_GB.CC start - userId:"+userId+", gameId:"+gameId);
		yield return new WaitForSeconds(delay);
		
		WWWForm form = new WWWForm();
		form.AddField("user_id", userId);
		form.AddField("game_id", gameId);
		WWW www = new WWW("https://www.games-portal.example/mobile/currency/purchase_get2.php", form);
		yield return www;
		
		// A null or empty error counts as success.
		bool success = (www.error == null || www.error.Length == 0);
		Debug.Log("TH_GB.CC - success:"+success);
		Debug.Log("TH_GB.CC - www.error:"+www.error);
		Debug.Log("TH_GB.CC - www.text:"+www.text);
		
		// The replies "none" and "error" grant nothing; any other successful reply clears the
		// purchase-check flag and is parsed.
		if (success && www.text != "none" && www.text != "error") {
			PlayerPrefs.SetInt("isCheckPurchases", 0);
			Debug.Log("TH_GB.CC - www.text:"+www.text);
			// Entries are separated by '|' and shaped "amount^currencyID"; for example
			// "100^gems|5" grants 100 gems and then 5 with an empty ID.
			string[] amounts = www.text.Split('|');
			
			for(int i=0;i<amounts.Length;i++) {
				string currencyID = string.Empty;
				int earned = 0;
				string[] amountData = amounts[i].Split('^');
				// An unparsable amount leaves earned at 0, which the check below skips.
				int.TryParse(amountData[0], out earned);
				if (amountData.Length > 1) {
					currencyID = amountData[1];
				}
				
				if (earned > 0) {
					OnCurrencyEarned(currencyID, earned);
				}
			}
			
		}
	}
	
	private void OnCurrencyEarned(string currencyID, int amount) {
		if (onCurrencyEarnedEvent != null) {
			onCurrencyEarnedEvent(currencyID, amount);
		}
	}
}
