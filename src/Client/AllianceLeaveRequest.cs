/*
 * Describes the game.alliance.leave command, which sends no form fields; OnResult ignores the
 * reply.
 */
namespace Client
{
	public class AllianceLeaveRequest : LanmeLinRequest
	{
		public AllianceLeaveRequest()
		{
		}
		public override void OnResult(AuthWWW.Result result)
		{
		}
		public override string GetCommand()
		{
			return "game.alliance.leave";
		}
		public override void Populate(AuthWWWForm form)
		{
		}
	}
}
