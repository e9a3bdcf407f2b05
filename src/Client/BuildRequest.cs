/*
 * Sends a game.build request with the same two fields as BuildCollectFilter, a building type and
 * the useGold flag, and ignores the reply.
 */
using UnityEngine;
using Client.Data;

namespace Client
{
    public class BuildRequest : LanmeLinRequest
    {
        private bool useGold;
        private Building.Type buildingType;

        public BuildRequest(Data.Building.Type buildingType, bool useGold)
        {
            this.buildingType = buildingType;
            this.useGold = useGold;
        }
        public override void OnResult(AuthWWW.Result result)
        {

        }

        public override string GetCommand()
        {
            return "game.build";
        }

        public override void Populate(AuthWWWForm form)
        {
            // As with the collect request, the type is sent as the text of its enum member name,
            // not its number.
            form.Add("buildingType", buildingType.ToString());
            form.Add("useGold", useGold);
        }
    }
}
