/*
 * Claims the daily reward through "game.rewards.dailyReward" with no request fields, then reads a
 * battle pack number and a mail from a successful reply.
 */
using DravaRel;
using Client.Data;
using UnityEngine;

namespace Client
{
    public class RedeemDailyRewardRequest : LanmeLinRequest
    {

        public int battlePack { get; private set; }

        public Mail mail { get; private set; }

        public RedeemDailyRewardRequest()
        {
            // The value -1 holds until a successful reply supplies one, and it is passed to GetInt
            // along with the key.
            battlePack = -1;
        }

		public override void Populate(AuthWWWForm form) {
		}

        public override void OnResult(AuthWWW.Result result)
        {
            if (result.error == null)
            {
                battlePack = result.json.GetInt("battlePack", battlePack);
                mail = result.json.Get<Mail>("mail");
            }
        }

        public override string GetCommand() { return "game.rewards.dailyReward"; }
    }
}
