/*
 * Routes purchases through the Facebook canvas payment dialog, allowing one purchase in flight at
 * a time through the purchasing field. The static MakePurchase reserves that slot and then opens
 * the dialog. The result callback builds a purchase from the response, raises success or failure,
 * and frees the slot.
 */
using UnityEngine;

public class StoreManagerFacebook : StoreManager {

    StoreProduct purchasing;

    public StoreManagerFacebook() {
    }

    static JSONWrapper data = new JSONWrapper();

    public static bool MakePurchase(string product, string productURL, string requestID) {
        // The slot is reserved first, and the dialog opens only if that reservation succeeds.
        bool success = instance.MakePurchase(product);
        if(success) {
            FB.Canvas.Pay(productURL, "purchaseItem", 1, 1, 1, requestID, null, null, ((StoreManagerFacebook)StoreManager.instance).OnCanvasPayResult);
        }
        return success;
    }

    public override bool MakePurchase(StoreProduct product) {
        // A request made while another is still pending is refused until the callback clears
        // purchasing.
        if (purchasing != null) { return false; }
        purchasing = product;
        return true;
    }

    public void OnCanvasPayResult(FBResult result) {
        // An empty response text is parsed as an empty object, so the callback still builds a
        // purchase to report.
        JSONWrapper json = new JSONWrapper(string.IsNullOrEmpty(result.Text) ? "{}" : result.Text);
        FacebookStorePurchase purchase = new FacebookStorePurchase();
        purchase.PopulateFromJSON(json);
        // The product id comes from the pending product, overriding any id read from the response.
        purchase.product_id = purchasing.id;

        if(string.IsNullOrEmpty(result.Error) && purchase.isValid) {
            RaisePurchaseSuccessEvent(purchase);
        } else {
            RaisePurchaseFailedEvent(purchase, "Unknown");
        }
        // The slot is cleared on both outcomes, so the next purchase can start.
        purchasing = null;
    }
}
