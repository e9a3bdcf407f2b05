/// <summary>
/// A product of the store; the description and price are the store's, empty until it gives them.
/// </summary>
public class StoreProduct {
	public readonly string id;
	public string description = string.Empty;
	public string formattedPrice = string.Empty;

	public StoreProduct(string id, StoreProductType type) {
		this.id = id;
	}
}
