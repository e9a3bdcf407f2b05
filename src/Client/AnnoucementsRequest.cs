/*
 * Fetches the game.annoucements list with an empty form, and a response without an error fills the
 * public annoucements list of Mail from its json.
 */
using UnityEngine;
using Client.Data;
using System.Collections.Generic;

namespace Client
{
    public class AnnoucementsRequest : LanmeLinRequest
    {
        public System.Collections.Generic.List<Mail> annoucements = new System.Collections.Generic.List<Mail>();
        public AnnoucementsRequest()
        {
        }
        public override void OnResult(AuthWWW.Result result)
        {
            // On an error the list keeps its earlier contents, which are empty unless filled
            // before.
            if (result.error == null)
            {
                result.json.Get("annoucements", ref annoucements);
            }
        }

        public override string GetCommand()
        {
            return "game.annoucements";
        }

        public override void Populate(AuthWWWForm form)
        {
        }
    }
}
