/*
 * Posts a new password, a new email and a contact flag together under "game.changePassword". All
 * three fields are always sent, and the reply is not read.
 */
using DravaRel;
using UnityEngine;
using Windows;

namespace Client
{
	public class ChangePasswordRequest : LanmeLinRequest {

		bool contact;
		/// <summary>
		/// The empty-string defaults are always overwritten by the only constructor, so a null
		/// argument reaches the form as null.
		/// </summary>
		string newPassword = string.Empty;
		string newEmail    = string.Empty;
		
		public ChangePasswordRequest(string newPassword, string newEmail, bool contact) 
		{
			this.newPassword = newPassword;
			this.newEmail    = newEmail;
			this.contact     = contact;
		}

		public override void OnResult(AuthWWW.Result result) {}
		public override string GetCommand() { return "game.changePassword"; }
		public override void Populate(AuthWWWForm form) {
			form.Add("newPassword",	newPassword);
			form.Add("newEmail",	newEmail);
			form.Add("contact",		contact);
		}
	}
}
