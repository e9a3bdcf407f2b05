/*
 * Submits an in-app purchase receipt to "common.iap.purchase" with its product type and a fixed
 * billingV3 flag, and on success reads the server's "purchase" state. The nested PurchaseInfo is a
 * serialisable receipt record with redemption, validity and attempt count, converted to and from
 * JSON by hand.
 */
using System;
using DravaRel;

namespace Client
{
    public class PurchaseRequest : LanmeLinRequest
    {
        public string type;
        string receipt;
        public PurchaseState state = new PurchaseState();

		public PurchaseRequest(string type, string receipt)
        {
			this.type = type;
            this.receipt = receipt;
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("type",    type);
			form.Add("receipt", receipt);
            // This flag is sent as the string "true" on every purchase.
            form.Add("billingV3", "true");
		}

		public override void OnResult(AuthWWW.Result result) {
			if (result.error == null)
            {
                result.json.Get<PurchaseState>("purchase", ref state);
            }
		}

		public override string GetCommand() { return "common.iap.purchase"; }

		[Serializable]
		public class PurchaseInfo : IJSONEncodable, IJSONEntity
        {
			public string type;
			public string receipt;
			public bool redeemed;
			public bool valid;
			public int attempts = 0;
			/// <summary>
			/// The constructors do not set this field; it starts ten minutes before creation, so an
			/// object made at 12:10 holds 12:00.
			/// </summary>
			public DateTime lastAttempt = DateTime.Now - TimeSpan.FromMinutes(10);
            
			public PurchaseInfo(string type, string receipt)
            {
				this.type = type;
				this.receipt = receipt;
			}

			public PurchaseInfo() {}

			public void PopulateFromJSON(JSONWrapper json) {
				json.Get("type", ref type);
				json.Get("receipt", ref receipt);
				json.Get ("redeemed", ref redeemed);
				json.Get("valid", ref valid);
				json.Get ("attempts", ref attempts);
			}
            
			/// <summary>
			/// Writes every field except lastAttempt, which PopulateFromJSON does not read either.
			/// For example, attempts 2, type a, receipt r and both flags false give
			/// {"attempts":2,"type":"a","receipt":"r","redeemed":false, "valid":false}.
			/// </summary>
			public string ConvertToJSON() {
				return "{"+
					"\"attempts\":"+attempts+
						",\"type\":\""+type+"\""+
						",\"receipt\":\""+receipt+"\""+
						",\"redeemed\":"+(redeemed?"true":"false")+
						", \"valid\":"+(valid?"true":"false")+
						"}";
			}
		}
	}
}
