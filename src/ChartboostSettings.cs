/// <summary>
/// The build's Chartboost settings; the game reads none of them.
/// </summary>
[System.Serializable]
public class ChartboostSettings {
}
