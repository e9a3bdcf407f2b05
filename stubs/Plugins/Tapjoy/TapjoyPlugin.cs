// Stands for the Tapjoy plugin (ads and offers): nothing is shown here and no points are earned,
// so each call does nothing and the player has 0 tap points.
public static class TapjoyPlugin {
	public static void EnableLogging(bool enable) { }
	public static void SetCallbackHandler(string handlerName) { }
	public static void RequestTapjoyConnect(string appId, string secretKey) { }
	public static void SetUserID(string userId) { }
	public static void ActionComplete(string actionId) { }
	public static void GetTapPoints() { }
	public static int QueryTapPoints() { return 0; }
	public static void SpendTapPoints(int points) { }
	public static void ShowDefaultEarnedCurrencyAlert() { }
	public static void ShowOffers() { }
	public static void ShowDisplayAd() { }
	public static void GetFullScreenAd() { }
	public static void GetFullScreenAdWithCurrencyID(string currencyId) { }
	public static void ShowFullScreenAd() { }
}
