/// <summary>
/// The build's Gamenet settings; the game reads none of them.
/// </summary>
[System.Serializable]
public class GamenetSettings {
}
