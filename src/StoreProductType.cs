/// <summary>
/// Lists store product kinds: non-consumable, consumable, or subscription.
/// </summary>
public enum StoreProductType
{
	NONCONSUMABLE, CONSUMABLE, SUBSCRIPTION
}
