/// <summary>
/// An action asked for from outside the game's own flow, such as "external" with a web address as
/// its payload.
/// </summary>
public class RemoteAction {
	public string type;
	public string payload;
}
