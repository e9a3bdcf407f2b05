namespace Client
{
	/// <summary>
	/// Describes the game.alliance.approve command, sending the constructor's name as the form
	/// field "name"; OnResult ignores the reply.
	/// </summary>
	public class AllianceUserApproveRequest : LanmeLinRequest
	{
		private string name;
		public AllianceUserApproveRequest(string name)
		{
			this.name = name;
		}
		public override void OnResult(AuthWWW.Result result)
		{
		}
		public override string GetCommand()
		{
			return "game.alliance.approve";
		}
		public override void Populate(AuthWWWForm form)
		{
			form.Add("name", this.name);
		}
	}
}
