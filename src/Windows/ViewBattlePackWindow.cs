/*
 * Declares a window with no behaviour beyond what BaseWindow provides.
 */
using UnityEngine;

namespace Windows{
	public class ViewBattlePackWindow : BaseWindow {
		public ViewBattlePackWindow () {
		}
	}

}
