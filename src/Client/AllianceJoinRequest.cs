/*
 * Describes the game.alliance.join command, sending the constructor's name as the form field
 * "name"; OnResult ignores the reply.
 */
namespace Client
{
	public class AllianceJoinRequest : LanmeLinRequest
	{
		private string name;
		public AllianceJoinRequest(string name)
		{
			this.name = name;
		}
		public override void OnResult(AuthWWW.Result result)
		{
		}
		public override string GetCommand()
		{
			return "game.alliance.join";
		}
		public override void Populate(AuthWWWForm form)
		{
			form.Add("name", this.name);
		}
	}
}
