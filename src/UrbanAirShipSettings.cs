/// <summary>
/// The build's UrbanAirShip settings; the game reads none of them.
/// </summary>
[System.Serializable]
public class UrbanAirShipSettings {
}
