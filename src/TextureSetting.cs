/// <summary>
/// One entry of a build's texture settings (BuildPack.textures); the game reads none of it.
/// </summary>
[System.Serializable]
public class TextureSetting {
}
