/*
 * Builds a game.alliance.kick request whose form carries only the given name; the server's
 * response is not read.
 */
using UnityEngine;
using Client.Data;
using Client;

namespace Client
{
    public class AllianceUserKickRequest : LanmeLinRequest
    {
        private string name;
        public AllianceUserKickRequest(string name)
        {
            this.name = name;
        }
        public override void OnResult(AuthWWW.Result result)
        {

        }

        public override string GetCommand()
        {
            return "game.alliance.kick";
        }

        public override void Populate(AuthWWWForm form)
        {
            // The name goes out unchanged under the form key "name".
            form.Add("name", name);
        }
    }
}
