/*
 * Met when logged in and whether the user's email is empty equals the "match" flag from JSON,
 * which defaults to false.
 */
namespace Util
{
	public class LanmeLinPasswordCritera : ICriteria
	{
		private bool match;
		
		public void Call()
		{
		}

		public bool IsMet()
		{
			return Client.ClientManager.client.isLoggedIn && match == string.IsNullOrEmpty(Client.ClientManager.client.User.email);
		}
		
		public void PopulateFromJSON (JSONWrapper json)
		{
			match = json.GetBool("match", false);
		}
	}
}
