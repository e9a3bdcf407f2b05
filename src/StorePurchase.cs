/// <summary>
/// A JSON-encodable purchase exposing its product, raw receipt, unique hash, validity and
/// receipt-validation setter.
/// </summary>
public interface StorePurchase : IJSONEncodable
{
	StoreProduct product { get; }

	string rawReceipt { get; }

	string GenerateUniqueHash ();

	bool isValid { get; }

	void SetReceiptValidationReponse (JSONWrapper json, bool forceSuccess);
}
