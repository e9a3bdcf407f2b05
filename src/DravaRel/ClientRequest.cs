namespace DravaRel {
	/// <summary>
	/// One command to the game server. GameClient posts the command from GetCommand with the
	/// fields that Populate adds, and hands the reply to OnResult before anyone else sees it.
	/// </summary>
	public abstract class ClientRequest {
		protected ClientRequest() {
		}

		public abstract string GetCommand();
		public abstract void Populate(AuthWWWForm form);
		public abstract void OnResult(AuthWWW.Result result);
	}
}
