/*
 * Adds no fields or behaviour of its own to SubWindow.
 */
using UnityEngine;
namespace Windows {
	public class BuildingInfoMaxLevel : SubWindow {

	}
}
