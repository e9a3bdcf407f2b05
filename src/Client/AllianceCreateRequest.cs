/*
 * Describes the game.alliance.create command, sending the constructor's name as the form field
 * "name"; OnResult ignores the reply.
 */
namespace Client
{
	public class AllianceCreateRequest : LanmeLinRequest
	{
		private string name;
		public AllianceCreateRequest(string name)
		{
			this.name = name;
		}
		public override void OnResult(AuthWWW.Result result)
		{
		}
		public override string GetCommand()
		{
			return "game.alliance.create";
		}
		public override void Populate(AuthWWWForm form)
		{
			form.Add("name", this.name);
		}
	}
}
