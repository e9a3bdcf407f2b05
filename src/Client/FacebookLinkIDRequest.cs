/*
 * Links the given Facebook ID to the account through "common.facebook.link". The ID is a public
 * field posted as "facebookID", and the reply is not read.
 */
using DravaRel;
using UnityEngine;
using Windows;

namespace Client
{
	public class FacebookLinkIDRequest : LanmeLinRequest {
		
		public string facebookID;

		public FacebookLinkIDRequest(string facebookID) {
			this.facebookID = facebookID;
		}


		public override void OnResult(AuthWWW.Result result) {}
		public override string GetCommand() { return "common.facebook.link"; }
		public override void Populate(AuthWWWForm form) {
			form.Add("facebookID", facebookID);
		}
	}
}
