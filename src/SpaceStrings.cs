/// <summary>
/// Holds string constants: five update-type codes plus two short names, for ship and fleet.
/// </summary>
public static class SpaceStrings
{
	public const string UPDATE_TYPE_BUILDING = "u";
	public const string UPDATE_TYPE_SHIP = "c";
	public const string UPDATE_TYPE_RESEARCH = "r";
	public const string UPDATE_TYPE_RESOURCES = "re";
	public const string UPDATE_TYPE_FLEET = "f";

	public const string NAME_SHIP = "ship";
	public const string NAME_FLEET = "flt";
}
