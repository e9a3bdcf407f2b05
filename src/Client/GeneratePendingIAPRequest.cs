using DravaRel;

namespace Client
{
	/// <summary>
	/// Asks the server for the id of a pending purchase of productId before the Facebook canvas
	/// payment starts; the reply gives it as "requestID", left null when the request fails.
	/// </summary>
	public class GeneratePendingIAPRequest : LanmeLinRequest {
		public string productId;
		public string requestID;

		public GeneratePendingIAPRequest(string productId) {
			this.productId = productId;
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("productId", productId);
		}

		public override void OnResult(AuthWWW.Result result) {
			if (result.error == null) {
				result.json.Get("requestID", ref requestID);
			}
		}

		public override string GetCommand() { return "common.iap.pending"; }
	}
}
