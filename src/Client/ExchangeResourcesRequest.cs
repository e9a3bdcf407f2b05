/*
 * Converts an amount of one resource type into another through "game.exchangeResources". The
 * source type, target type and amount are fixed at construction in read-only properties and posted
 * as three fields. The reply is ignored.
 */
using DravaRel;
using UnityEngine;
using Windows;

namespace Client
{
	public class ExchangeResourcesRequest : LanmeLinRequest {

		public ExchangeResourcesRequest(string fromType, string toType, int amount) {
			this.fromType = fromType;
			this.toType = toType;
			this.amount = amount;
		}

		public string fromType {get; private set; }
		public string toType {get; private set; }
		public int amount {get; private set; }
		
		public override void Populate(AuthWWWForm form) {
			form.Add("fromType",  fromType); 
			form.Add("toType",  toType); 
			form.Add("amount",  amount); 
		}


		public override void OnResult(AuthWWW.Result result) {}
		
		public override string GetCommand() { return "game.exchangeResources"; }
	}
}
