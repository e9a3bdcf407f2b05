/*
 * Reports three one-time engagement actions to Tapjoy, each guarded by a PlayerPrefs flag that is
 * set before the report, so each fires at most once while that stored flag stays set.
 */
using UnityEngine;
using Client.Data;

namespace Util
{
	public static class TapjoyEngagement
	{
		public static void DispatchedAttack()
		{
			if(PlayerPrefs.GetInt("Tapjoy_DispatchedAttack", 0) == 0)
			{
	    		PlayerPrefs.SetInt("Tapjoy_DispatchedAttack", 1);
				TapjoyPlugin.ActionComplete("TAPJOY_ACTION_ID_DISPATCHED_ATTACK");
			}
		}
		
		public static void BuildingUpgrade(Building.Type type, int level)
		{
			// The HQ action fires only when called for the headquarters with level 1; other levels
			// and building types do nothing.
			if(PlayerPrefs.GetInt("Tapjoy_Lvl2HQ", 0) == 0 && type == Building.Type.Headquarters && level == 1)
			{
	    		PlayerPrefs.SetInt("Tapjoy_Lvl2HQ", 1);
				TapjoyPlugin.ActionComplete("TAPJOY_ACTION_ID_LVL2_HQ");
			}	
		}

		public static void BuiltUnit(Unit.Type type, int amount)
		{
			if(PlayerPrefs.GetInt("Tapjoy_BuildLynx", 0) == 0 && type == Unit.Type.HeavyTier1)
			{
	    		PlayerPrefs.SetInt("Tapjoy_BuildLynx", 1);
				TapjoyPlugin.ActionComplete("TAPJOY_ACTION_ID_BUILD_LYNX");
			}
		}
	}
}
