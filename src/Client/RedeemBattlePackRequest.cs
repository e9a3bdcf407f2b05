/*
 * Redeems a battle pack of the given level through "game.rewards.battlePack", posting the level.
 * On success, the "reward" object from the reply is stored in reward, which is null until then.
 */
using DravaRel;
using Client.Data;


namespace Client
{
    public class RedeemBattlePackRequest : LanmeLinRequest
    {

        public int level { get; private set; }
        public BattlePackReward reward { get; private set; }
        public RedeemBattlePackRequest(int level)
        {
            this.level = level;
        }

		public override void Populate(AuthWWWForm form) {
			form.Add("level",  level); 
		}

        public override void OnResult(AuthWWW.Result result)
        {
            if (result.error == null)
            {
                reward = result.json.Get<BattlePackReward> ("reward");
            }
        }

        public override string GetCommand() { return "game.rewards.battlePack"; }
    }
}
