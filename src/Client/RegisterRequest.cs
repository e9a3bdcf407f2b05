/*
 * Creates an account through "guest.register", posting the chosen username and password as
 * "registerUsername" and "registerPassword". Like the login request, it reads nothing from the
 * reply.
 */
using DravaRel;
using UnityEngine;
using Windows;

namespace Client
{
	public class RegisterRequest : LanmeLinRequest
	{

		string username;
		string password;
        
		public RegisterRequest(string username, string password)
		{
			this.username = username;
			this.password = password;
		}

        public override void OnResult(AuthWWW.Result result)
        {

        }

		public override string GetCommand() { return "guest.register"; }
		public override void Populate(AuthWWWForm form) {
			form.Add("registerUsername", username);
			form.Add("registerPassword", password);
		}
	}
}
