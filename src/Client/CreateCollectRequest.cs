/*
 * Sends "game.collectCreate" with one public flag saying whether to pay with gold. Because useGold
 * is public, it can still be changed after construction until Populate reads it. The reply is
 * ignored.
 */
using DravaRel;
using Client.Data;
using Client.Data.CodexData;
using UnityEngine;
using Windows;

namespace Client
{
	public class CreateCollectRequest : LanmeLinRequest
	{
        public bool useGold;

		public CreateCollectRequest(bool useGold)
		{
            this.useGold = useGold;
		}


        public override void OnResult(AuthWWW.Result result)
        {
        }

        public override string GetCommand() { return "game.collectCreate"; }

        public override void Populate(AuthWWWForm form)
        {
            form.Add("useGold", useGold);
        }

	}
}
