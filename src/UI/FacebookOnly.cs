/*
 * On Awake, activates the target object unconditionally.
 */
using UnityEngine;

namespace UI
{
	public class FacebookOnly : MonoBehaviour 
	{
		public GameObject target;

		void Awake()
		{
			target.SetActive(true);
		}
	}
}
