/*
 * Orders a number of units of one type through "game.create", optionally paid with gold. The unit
 * type is sent as its enum member name and the amount is sent as given. The reply is ignored.
 */
using System;
using DravaRel;
using Client.Data;
using Windows;


namespace Client
{
	public class CreateRequest : LanmeLinRequest
	{
		Unit.Type unitType;
		int amount;
		bool useGold;


		public CreateRequest(Unit.Type unitType, int amount, bool useGold)
		{
			this.unitType = unitType;
			this.amount = amount;
			this.useGold = useGold;
		}


		public override void OnResult(AuthWWW.Result result)
		{
		}

		public override string GetCommand() { return "game.create"; }
		public override void Populate(AuthWWWForm form)
		{
			form.Add("unitType", unitType.ToString());
			form.Add("amount", amount);
			form.Add("useGold", useGold);
		}
	}
}
