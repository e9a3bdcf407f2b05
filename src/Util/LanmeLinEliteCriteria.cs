/*
 * Met when logged in and the outpost's premium status equals the "match" flag from JSON, which
 * defaults to false.
 */
namespace Util
{
	public class LanmeLinEliteCriteria : ICriteria
	{
		private bool match;
		
		public void Call()
		{
		}

		public bool IsMet()
		{
			return Client.ClientManager.client.isLoggedIn && match == Client.ClientManager.client.outpost.IsPremium();
		}
		
		public void PopulateFromJSON (JSONWrapper json)
		{
			match = json.GetBool("match", false);
		}
	}
}
