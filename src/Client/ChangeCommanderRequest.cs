/*
 * Sends "game.changeCommander" with the new commander name in the "commander" field. The name is
 * kept in a public read-only property, and the reply is ignored.
 */
using DravaRel;
using UnityEngine;
using Windows;

namespace Client
{
	public class ChangeCommanderRequest : LanmeLinRequest {

		public ChangeCommanderRequest(string newCommander) {
			this.newCommander = newCommander;
		}

		public string newCommander {get; private set; }


		public override void Populate(AuthWWWForm form) {
			form.Add("commander",  newCommander); 
		}

		public override void OnResult(AuthWWW.Result result) {}
		
		public override string GetCommand() { return "game.changeCommander"; }
	}
}
