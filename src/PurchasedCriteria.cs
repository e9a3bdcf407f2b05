using UnityEngine;

//Criteria for IAP purchases
public class PurchasedCriteria : IJSONEntity, ICriteria
{
	public bool hasPurchased;

	public void Call()
	{
	}
	
	//Get PlayerPrefs stored purchase count and check whether the criteria is met
	public bool IsMet()
	{
        // Met when the flag equals whether at least one purchase was recorded, so false selects
        // players who never bought.
        return hasPurchased == (PlayerPrefs.GetInt("GB_PurchaseCount", 0) >= 1);
	}
	
	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("hasPurchased", ref hasPurchased);
	}
}
