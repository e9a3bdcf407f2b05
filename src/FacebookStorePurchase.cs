/*
 * Holds one Facebook payment result as plain string fields and exposes it through the purchase
 * interface. It is read from JSON and written back to JSON under the same five keys. The payment
 * id serves as the unique hash, and the signed request serves as the raw receipt. The product is
 * looked up by id through the store manager, and receipt validation responses are ignored.
 */
using UnityEngine;

public class FacebookStorePurchase : IJSONEncodable, IJSONEntity, StorePurchase
{
    public string product_id;
    public string payment_id;
    public string quantity;

    public string status;
    public string signed_request;


    public FacebookStorePurchase()
    {

    }

    public string GenerateUniqueHash()
    {
        return payment_id;
    }

    public void SetReceiptValidationReponse(JSONWrapper json, bool forceSuccess)
    {

    }

    public StoreProduct product
    {
        get
        {
            // The product is resolved on each access from product_id, so it follows whatever id
            // was last assigned.
            return StoreManager.instance.GetProduct(product_id);
        }
    }

    public string rawReceipt
    {
        get
        {
            return signed_request;
        }
    }

    public bool isValid
    {
        get
        {
            // A purchase is valid only when status is exactly "completed". A null, empty or any
            // other status makes it invalid.
            return !string.IsNullOrEmpty(status) && status == "completed";
        }
    }

    public void PopulateFromJSON(JSONWrapper json)
    {
        json.Get("product_id", ref product_id);
        json.Get("payment_id", ref payment_id);
        json.Get("quantity", ref quantity);
        json.Get("status", ref status);
        json.Get("signed_request", ref signed_request);
    }

    public string ConvertToJSON()
    {
        JSONWrapper json = new JSONWrapper();
        json.Put("product_id", product_id);
        json.Put("payment_id", payment_id);
        json.Put("quantity", quantity);
        json.Put("status", status);
        json.Put("signed_request", signed_request);
        // The keys match those read in PopulateFromJSON, so a purchase can be written out and read
        // back.
        return json.ToString();
    }

}
