/*
 * Sends a game.collectBuild request carrying a building type and the useGold flag; nothing is read
 * from the reply.
 */
using UnityEngine;
using Client.Data;

namespace Client
{
    public class BuildCollectFilter : LanmeLinRequest
    {
        private bool useGold;
        private Building.Type buildingType;

        public BuildCollectFilter(Data.Building.Type buildingType, bool useGold)
        {
            this.buildingType = buildingType;
            this.useGold = useGold;
        }
        public override void OnResult(AuthWWW.Result result)
        {

        }

        public override string GetCommand()
        {
            return "game.collectBuild";
        }

        public override void Populate(AuthWWWForm form)
        {
            // The enum is sent as its member name through ToString, so renaming a Building.Type
            // member changes the text sent to the server.
            form.Add("buildingType", buildingType.ToString());
            form.Add("useGold", useGold);
        }
    }
}
