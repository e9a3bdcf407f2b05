/*
 * Asks the server to buy a shield of the given type through "game.shield". The shield type is the
 * only form field, and the reply is not read.
 */
using DravaRel;
using Client.Data;
using Windows;


namespace Client
{
	public class BuyShieldRequest : LanmeLinRequest {
		string shieldType;

		public BuyShieldRequest(string shieldType) {
			this.shieldType = shieldType;
		}


		public override void OnResult(AuthWWW.Result result) {
		}

		public override string GetCommand() { return "game.shield"; }
		public override void Populate(AuthWWWForm form) {
			form.Add("shieldType", shieldType); 
		}
	}
}
