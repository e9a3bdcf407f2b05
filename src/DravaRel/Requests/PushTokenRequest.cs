/*
 * Defines a request that sends the given token as form field "token" under the push-token command
 * and ignores the result.
 */
namespace DravaRel.Requests
{
	public class PushTokenRequest : ClientRequest
	{
		/// <summary>
		/// The constructor always overwrites this empty default.
		/// </summary>
		private readonly string token = string.Empty;
		
		public PushTokenRequest( string token )
		{
			this.token = token;
		}
		
		public override void Populate( AuthWWWForm form )
		{
			form.Add( "token", token );
		}
		
		public override void OnResult( AuthWWW.Result result )
		{
		}
		
		public override string GetCommand()
		{
			return "common.user.pushtoken";
		}
	}
}
