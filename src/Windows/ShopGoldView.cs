/*
 * Declares an empty sub-window whose behavior all comes from SubWindow.
 */
using Client;
using Client.Data;
using UnityEngine;

namespace Windows
{
	public class ShopGoldView : SubWindow
	{
		
	}
}
