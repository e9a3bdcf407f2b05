/// <summary>
/// The build's Playhaven settings; the game reads none of them.
/// </summary>
[System.Serializable]
public class PlayhavenSettings {
}
