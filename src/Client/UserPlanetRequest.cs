/*
 * Loads another user's planet through "game.user.planet", posting the user id. On success, the
 * "userPlanet" object is read into planet, which starts as an empty Outpost.
 */
using DravaRel;
using Client.Data;
using UnityEngine;

namespace Client
{
	public class UserPlanetRequest : LanmeLinRequest {
		string userId;
		public Outpost planet = new Outpost();
		public UserPlanetRequest(string userId) {
			this.userId = userId;
		}

		public override void OnResult(AuthWWW.Result result) {
			if (result.error == null) {
                result.json.Get<Outpost>("userPlanet", ref planet);
			}
		}
		
		public override string GetCommand() { return "game.user.planet"; }

		public override void Populate(AuthWWWForm form) {
			form.Add("userId",  userId);
		}
	}
}
