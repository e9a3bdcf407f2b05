namespace Client {
	/// <summary>
	/// The server's verdict on a purchase receipt (the "purchase" of common.iap.purchase's reply):
	/// {"valid": true}.
	/// </summary>
	public class PurchaseState : IJSONEntity {
		public bool valid;

		public void PopulateFromJSON(JSONWrapper json) {
			json.Get("valid", ref valid);
		}
	}
}
