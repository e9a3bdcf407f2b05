/*
 * Sends "game.cancelProduction" for one building type and reads nothing from the reply.
 */
using System;
using DravaRel;
using Client.Data;

namespace Client
{
    public class CancelProductionRequest : LanmeLinRequest
    {
        Building.Type buildingType;

		public CancelProductionRequest(Building.Type buildingType)
        {
			this.buildingType = buildingType; 
		}

        public override void OnResult(AuthWWW.Result result)
        {
		}

        public override string GetCommand() { return "game.cancelProduction"; }

        public override void Populate(AuthWWWForm form)
        {
			// The enum goes out as its member name, so renaming a Building.Type member changes the
			// value the server receives.
			form.Add("buildingType", buildingType.ToString());
		}
	}
}
