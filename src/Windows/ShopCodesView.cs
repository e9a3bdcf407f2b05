/*
 * Lets the player redeem a promo code. A click on the submit button sends the typed code to the
 * server inside the loading window, but only when nothing is loading and the field validates. The
 * loading window then closes with either the server's redeem message or the error description.
 */
using Client;
using Client.Data;
using UnityEngine;

namespace Windows
{
	public class ShopCodesView : SubWindow
	{
		public TextInputElement codeInput;
		public InputElement submitButton;

		void OnEnable()
		{
			submitButton.inputAction += HandleSubmitButonAction;
			// Resets the field each time the view is enabled.
			codeInput.SetText("xxxxxxxxxx", true);
		}
		
		private void HandleSubmitButonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if (!input.IsConsideredClick() || action != InputElement.InputAction.Up)
			{
				return;
			}
			
			if (WindowManager.defaultManager.isLoading)
			{
				return;
			}
			
			if (!codeInput.Validate())
			{
				return;
			}
			
			string code = codeInput.GetText();
			
			LoadingWindow.Show(()=>
			{
				ClientManager.client.Send<RewardPromoCodeRequest>(new RewardPromoCodeRequest(code), delegate(RewardPromoCodeRequest request, AuthWWW.Result result) 
				{
					if (result.error == null)
					{
						LoadingWindow.SetCloseMessage(request.redeemMessage);
					}
					else
					{
						LoadingWindow.SetCloseMessage(result.error.desc);
					}
				});
			});
		}
		
		void OnDisable()
		{
			submitButton.inputAction -= HandleSubmitButonAction;
		}
	}
}
