/*
 * Logs in through "guest.login", posting the username and password as "loginUsername" and
 * "loginPassword". Nothing from the reply is read here.
 */
using DravaRel;
using UnityEngine;
using Windows;

namespace Client
{
	public class LoginRequest : LanmeLinRequest
	{

		string username;
		string password;
        
		public LoginRequest(string username, string password)
		{
			this.username = username;
			this.password = password;
		}

        public override void OnResult(AuthWWW.Result result)
        {

        }

		public override string GetCommand() { return "guest.login"; }
		public override void Populate(AuthWWWForm form) {
			form.Add("loginUsername", username);
			form.Add("loginPassword", password);
		}
	}
}
