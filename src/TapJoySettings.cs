/// <summary>
/// The build's Tapjoy ids. A gameId of -1 asks Tapjoy for the points rather than the game's own
/// currency server.
/// </summary>
[System.Serializable]
public class TapJoySettings {
	public string applicationId;
	public string secretKey;
	public int gameId = -1;
}
