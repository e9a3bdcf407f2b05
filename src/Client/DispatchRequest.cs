/*
 * Sends "game.dispatch" naming one target by id. Nothing from the reply is stored on the request.
 */
using DravaRel;
using Client.Data;

namespace Client
{
	public class DispatchRequest : LanmeLinRequest {

		string targetId; 
		
		public DispatchRequest(string targetId) {

			this.targetId = targetId;
		} 


		public override void OnResult(AuthWWW.Result result)
		{
			if (result.error == null) {				 

			} 
		}

		public override string GetCommand() { return "game.dispatch"; }

		public override void Populate(AuthWWWForm form) {
			form.Add("targetId",  targetId); 
		}

	}
}
