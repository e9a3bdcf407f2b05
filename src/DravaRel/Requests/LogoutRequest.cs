/*
 * Defines the logout request: it sends its command name with no form fields and ignores the
 * result.
 */
namespace DravaRel.Requests
{
	public class LogoutRequest : ClientRequest
	{
		public LogoutRequest()
		{
		}
		
		public override void Populate( AuthWWWForm form )
		{
		}
		
		public override void OnResult( AuthWWW.Result result )
		{
		}
		
		public override string GetCommand()
		{
			return "common.user.logout";
		}
	}
}
