/*
 * Redeems the reward for one mission through "game.rewards.mission". The mission type is posted
 * under the "mission" key, and nothing from the reply is read.
 */
using DravaRel;
using UnityEngine;
using Windows;

namespace Client
{
	public class RedeemMissionRequest : LanmeLinRequest
	{
        private string type;

		public RedeemMissionRequest(string type)
		{
            this.type = type;
		}

        public override void Populate(AuthWWWForm form)
        {
            form.Add ("mission", type);
        }

        public override void OnResult(AuthWWW.Result result)
        {

        }

        public override string GetCommand() { return "game.rewards.mission"; }
	}
}
