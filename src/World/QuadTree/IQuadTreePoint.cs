/*
 * Declares a quad-tree point: an unsigned id plus double x and z.
 */
namespace World.QuadTree
{
	public interface IQuadTreePoint
	{
		uint id { get; }

		double x { get; }

		double z { get; }
	}
}
