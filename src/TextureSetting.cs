/// <summary>
/// One texture setting of the build (BuildPack.textures); the game reads none of its values.
/// </summary>
[System.Serializable]
public class TextureSetting {
}
