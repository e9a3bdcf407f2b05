/*
 * Declares an item type that carries a settable double-precision priority value.
 */
namespace PathFinding
{
	public interface IPriorityItem
	{
		double priority{ get; set; }
	}
}
