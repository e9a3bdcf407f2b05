/// <summary>
/// Defines a managed definition.
/// </summary>
public abstract class ManagedDefinition <T> {
	public string name;
	
	/// <summary>
	/// Lookup key compared with Equals by GetDefinitionByType, so keep it unique per manager.
	/// </summary>
	public T type;
	
	T GetDefinitionType()
	{
		return type;
	}
}
