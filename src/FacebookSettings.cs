/// <summary>
/// The build's Facebook settings; the game reads none of them.
/// </summary>
[System.Serializable]
public class FacebookSettings {
}
