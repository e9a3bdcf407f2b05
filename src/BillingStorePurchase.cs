/// <summary>
/// A purchase as the billing service answered it: the product, and the store's receipt when it
/// was paid. Only the game server's check of the receipt makes it count.
/// </summary>
public class BillingStorePurchase : StorePurchase {
	public StoreProduct product { get; private set; }
	public string rawReceipt { get; private set; }

	public BillingStorePurchase(StoreProduct product, string receipt) {
		this.product = product;
		rawReceipt = receipt;
	}

	public bool isValid {
		get { return !string.IsNullOrEmpty(rawReceipt); }
	}

	public string GenerateUniqueHash() {
		return rawReceipt;
	}

	/// <summary>
	/// The server's answer is kept by ClientPurchaseManager, not here.
	/// </summary>
	public void SetReceiptValidationReponse(JSONWrapper json, bool forceSuccess) {
	}

	public string ConvertToJSON() {
		var json = new JSONWrapper();
		json.Put("product_id", product.id);
		json.Put("receipt", rawReceipt);
		return json.ConvertToJSON();
	}
}
