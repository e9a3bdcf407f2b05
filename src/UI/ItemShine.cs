/*
 * Declares an empty plain class with no members or behaviour.
 */
using UnityEngine;

namespace UI
{
	public class ItemShine
	{
	}
}
