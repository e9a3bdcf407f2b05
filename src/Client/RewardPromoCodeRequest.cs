/*
 * Redeems a promo code through "game.rewards.promoCode". On success, the server's "redeemMessage"
 * text is copied into redeemMessage, which stays null before the reply and after an error.
 */
using DravaRel;
using UnityEngine;
using Windows;

namespace Client
{
	public class RewardPromoCodeRequest : LanmeLinRequest {
		string promoCode;
		public string redeemMessage;
		public RewardPromoCodeRequest(string promoCode) {
			this.promoCode = promoCode;
		}

		public override void OnResult(AuthWWW.Result result) {
			if (result.error == null) {
				result.json.Get("redeemMessage", ref redeemMessage);
			}
		}
		
		public override string GetCommand() { return "game.rewards.promoCode"; }

		public override void Populate(AuthWWWForm form){
			form.Add("promoCode", promoCode);
		}

	}
}
