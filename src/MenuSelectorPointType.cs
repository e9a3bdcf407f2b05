/// <summary>
/// Lists selector point options: both, left, right, or none.
/// </summary>
public enum MenuSelectorPointType
{
	BOTH, LEFT, RIGHT, NONE
}
