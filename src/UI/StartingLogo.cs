/*
 * Destroys its own GameObject after one second of scaled game time.
 */
using UnityEngine;

namespace UI
{
	public class StartingLogo : MonoBehaviour 
	{
		float life = 1.0f;

		void Update()
		{
			life -= Time.deltaTime;
			if(life <= 0f)
			{
				Destroy(gameObject);
			}
		}
	}
}
