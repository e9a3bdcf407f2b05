/*
 * Raises ShareNow on an accepted click once the user is logged in to Facebook, first requesting
 * login with email and publish_actions permissions when not.
 */
using UnityEngine;
using Facebook;
using Client;

namespace UI
{
	[RequireComponent(typeof(InputElement))]
	public class FacebookButton : MonoBehaviour
	{
		/// <summary>
		/// The empty starting handler lets ShareNow be raised with no subscribers.
		/// </summary>
		public event System.Action ShareNow = () => {};
	
		public InputElement element
		{
			get
			{
				return GetComponent<InputElement>();
			}
		}

		void OnEnable()
		{
			element.inputAction += HandleInputAction;
		}

		void OnDisable()
		{
			element.inputAction -= HandleInputAction;
		}

		void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.Click || !input.IsConsideredClick())
				return;

            if (!FB.IsLoggedIn)
            {
                FB.Login("email,publish_actions", (FBResult result) => {
                    // Only a login that leaves the user logged in goes on to share.
                    if (FB.IsLoggedIn)
                    {
                        TriggerShare();
                    }
                });
            }
            else
            {
                TriggerShare();
            }
		}

        void TriggerShare()
        {
            ShareNow();
        }
	}
}
