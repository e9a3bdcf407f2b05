using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store. instance is the store of the scene (StoreManagerFacebook on the web), else, when first
/// asked for, this store over the device's billing service. A purchase ends in OnPurchaseSuccess
/// with the store's receipt, or in OnPurchaseFailed.
/// </summary>
public class StoreManager : MonoBehaviour {
	const string PurchaseCountKey = "GB_PurchaseCount";

	static StoreManager current;

	public static event Action<List<StoreProduct>> OnProductsUpdated;
	public static event Action<StorePurchase> OnPurchaseSuccess;
	public static event Action<StorePurchase, string> OnPurchaseFailed;

	List<StoreProduct> products = new List<StoreProduct>();

	public static StoreManager instance {
		get {
			if (!current) {
				new GameObject("StoreManager").AddComponent<StoreManager>();
			}
			return current;
		}
	}

	protected virtual void Awake() {
		current = this;
	}

	/// <summary>
	/// The products on sale; the billing service here gives no prices, so they are listed as they
	/// are.
	/// </summary>
	public void Init(List<StoreProduct> products) {
		this.products = products;
		if (OnProductsUpdated != null) {
			OnProductsUpdated(products);
		}
	}

	public StoreProduct GetProduct(string id) {
		return products.Find(p => p.id == id);
	}

	/// <summary>
	/// False when the store has no such product.
	/// </summary>
	public bool MakePurchase(string id) {
		StoreProduct product = GetProduct(id);
		return product != null && MakePurchase(product);
	}

	public virtual bool MakePurchase(StoreProduct product) {
		BillingService.Purchase(product.id,
			receipt => RaisePurchaseSuccessEvent(new BillingStorePurchase(product, receipt)),
			reason => RaisePurchaseFailedEvent(new BillingStorePurchase(product, null), reason));
		return true;
	}

	/// <summary>
	/// Also counts the purchases of this device, for PurchasedCriteria.
	/// </summary>
	protected void RaisePurchaseSuccessEvent(StorePurchase purchase) {
		PlayerPrefs.SetInt(PurchaseCountKey, PlayerPrefs.GetInt(PurchaseCountKey, 0) + 1);
		if (OnPurchaseSuccess != null) {
			OnPurchaseSuccess(purchase);
		}
	}

	protected void RaisePurchaseFailedEvent(StorePurchase purchase, string reason) {
		if (OnPurchaseFailed != null) {
			OnPurchaseFailed(purchase, reason);
		}
	}
}
