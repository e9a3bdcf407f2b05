/// <summary>
/// Names a change of direction: none, or one of four directions.
/// </summary>
public enum DirectionChange
{
	NONE,
	UP,
	DOWN,
	LEFT,
	RIGHT
}
