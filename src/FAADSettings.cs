/// <summary>
/// The build's FAAD settings; the game reads none of them.
/// </summary>
[System.Serializable]
public class FAADSettings {
}
