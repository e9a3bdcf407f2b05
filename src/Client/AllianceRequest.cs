using Client.Data;
using UnityEngine;

namespace Client
{
	/// <summary>
	/// Fetches one alliance with game.alliance.get, either the one named by target or, with no
	/// target sent, whatever the server returns for none.
	/// </summary>
	public class AllianceRequest : LanmeLinRequest
	{
		public string target;

		public Alliance alliance;

		public AllianceRequest()
		{
		}

		public AllianceRequest(string name)
		{
			this.target = name;
		}

		public override void Populate(AuthWWWForm form)
		{
			// A null or empty target leaves the field out of the form entirely.
			if (!string.IsNullOrEmpty(this.target))
			{
				form.Add("target", this.target);
			}
		}
		public override void OnResult(AuthWWW.Result result)
		{
			// alliance stays null on error, so callers must check it.
			if (result.error == null)
			{
				this.alliance = result.json.Get<Alliance>("target");
			}
		}
		public override string GetCommand()
		{
			return "game.alliance.get";
		}
	}
}
