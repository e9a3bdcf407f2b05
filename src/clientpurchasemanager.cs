using System;
using UnityEngine;
using Client;
using System.Collections.Generic;
using System.Security.Cryptography;
	
public class ClientPurchaseManager : StaticScript
{
	private static ClientPurchaseManager instance = null;
	public List<Client.PurchaseRequest.PurchaseInfo> cache = new List<Client.PurchaseRequest.PurchaseInfo>();
	private FileKeyStore cacheStore = FileKeyStore.Get("ClientPurchaseManager", FileKeyStore.StorageType.PlayerPrefs);
	private bool processing = false;
	private static bool isGeneratingID = false;

	public string purchaseLog {	
		get { return cacheStore.GetValue("PurchaseLog") ?? "{\"all\":[]}"; }
		set { cacheStore.SetValue("PurchaseLog", value); cacheStore.Save(); }
	}
	
	public static void Init() {
		
		if (instance != null) {
			return;
		}

		instance = new GameObject("ClientPurchaseManager").AddComponent<ClientPurchaseManager>();
	}

	protected override void Awake()
	{
		base.Awake();
		Load();
	}
	
	void Update()
	{
		Process();
	}

	void OnEnable()
	{
		StoreManager.OnPurchaseSuccess += HandlePurchaseSuccess;
		StoreManager.OnPurchaseFailed += HandlePurchaseFailed;
	}

	void HandlePurchaseFailed(StorePurchase purchase, string reason)
	{
		if (purchase == null) {
			return;
		}

		var match = cache.Find(obj => obj.redeemed == false && string.IsNullOrEmpty(obj.receipt) && obj.type == purchase.product.id);
		cache.Remove(match);
		Save();
	}

	void HandlePurchaseSuccess(StorePurchase purchase)
	{
		AddToCache(new Client.PurchaseRequest.PurchaseInfo(purchase.product.id, purchase.rawReceipt) {receipt = string.IsNullOrEmpty(purchase.rawReceipt) ? "NoReceipt" : purchase.rawReceipt});

		MongoDate scheduledDate = Client.ClientManager.client.serverAdjustedUTC + new MongoDate(10);
		Client.ClientManager.SchedulePing(scheduledDate);
	}

	void OnDisable()
	{
		StoreManager.OnPurchaseSuccess -= HandlePurchaseSuccess;
		StoreManager.OnPurchaseFailed -= HandlePurchaseFailed;
	}



	private void Load() {
		cache.Clear();
		var wrapper = new JSONWrapper(purchaseLog);
		wrapper.Get("all", ref cache);
	}

	private static void AddToCache(Client.PurchaseRequest.PurchaseInfo info) {
		if (instance.cache.Count == 0) {
			instance.Load();
		}
		instance.cache.Add(info);
		instance.Save();	
	}

	static void HandlePurchaseIdGenerated (Client.GeneratePendingIAPRequest request, AuthWWW.Result result)
	{
		string base_url = "http://";
#if (UNITY_WEBPLAYER || UNITY_WEBGL || UNITY_STANDALONE || UNITY_DASHBOARD_WIDGET || UNITY_WII || UNITY_FACEBOOK)
		base_url += "www";
#else
		base_url += "staging";
#endif
		base_url += ".game-host.example/facebook/" + request.productId + ".html";

		if (result.error == null)
		{
			StoreManagerFacebook.MakePurchase(request.productId, base_url, request.requestID);
		}
		else {

		}

		isGeneratingID = false;
	}

	public static bool Purchase(string type)
	{
		// The Facebook store pays through the canvas, which first needs the server's id of a pending purchase.
		if (StoreManager.instance is StoreManagerFacebook) {
			if (isGeneratingID) return false;
			isGeneratingID = true;
			Client.ClientManager.client.Send<Client.GeneratePendingIAPRequest>(new Client.GeneratePendingIAPRequest(type), HandlePurchaseIdGenerated);
			return true;
		}

		bool request = false;
		request = StoreManager.instance.MakePurchase(type);

		if (request)
			return true;
		return false;
	}

	private void Save() {
		string cacheString = string.Empty;
		cache.ForEach(obj => cacheString += (string.IsNullOrEmpty(cacheString) ? string.Empty : ",") + obj.ConvertToJSON());
		purchaseLog = "{\"all\":[" + cacheString + "]}";
	}

	private void Validate(Client.PurchaseRequest.PurchaseInfo info, bool showLoader) {
		info.lastAttempt = System.DateTime.Now;
		processing = true;

		Client.ClientManager.client.Send(new Client.PurchaseRequest(info.type, info.receipt), delegate(Client.PurchaseRequest request, AuthWWW.Result result) {
			info.lastAttempt = System.DateTime.Now;
			info.attempts++;
			processing = false;

			if (result.error == null)
			{
				info.redeemed = true;
				info.valid = request.state.valid;
				if (showLoader)
					Windows.LoadingWindow.Hide();


				RawplotItem rawplotItem = new RawplotItem();
				if (GameSettings.instance.definition.GetRawplotItem(ref rawplotItem, "Purchase"))
				{
					rawplotItem.stringParamTwo = info.type;
					Rawplot.Track(rawplotItem);
				}
			}
			else if (showLoader) {
				Windows.LoadingWindow.SetCloseMessage("Could not validate.");
			}

			Save();
		});
	}

	private void Process() {
		if (processing || Client.ClientManager.client.isLoggedIn == false) {
			return;
		}

		var match = cache.Find(obj => !string.IsNullOrEmpty(obj.receipt) && obj.redeemed == false && (System.DateTime.Now - obj.lastAttempt).TotalSeconds > 30);
		if (match == null) {
			return;
		}

		if (WindowManager.defaultManager.isLoading || WindowManager.defaultManager.getWindowOfType<Windows.LoadingWindow>() != null) {
			return;
		}

		if (match.attempts == 0) {
			Windows.LoadingWindow.Show("Validating purchase", () => { Validate(match, true); });
		} else {
			Validate(match, false);
		}

	}
}
