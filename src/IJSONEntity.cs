/// <summary>
/// A type that fills itself from a parsed JSON object.
/// </summary>
public interface IJSONEntity {
	void PopulateFromJSON(JSONWrapper json);
}
