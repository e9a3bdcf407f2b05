/*
 * Scans the fleet of one target through "game.scan.fleet", posting its id. On success, the "scan"
 * object is read into scan, which starts as an empty ScanResult, so it is not null before the
 * reply.
 */
using DravaRel;
using UnityEngine;
using Client.Data;

namespace Client
{
    public class ScanFleetRequest : LanmeLinRequest
    {
		string targetId;
		public ScanResult scan = new ScanResult();

		public ScanFleetRequest(string targetId)
        {
			this.targetId = targetId;

		} 


		public override void OnResult(AuthWWW.Result result)
        {

            if (result.error == null) {				 

				result.json.Get<ScanResult>("scan", ref scan);


			} 

          

		}


		public override string GetCommand() { return "game.scan.fleet"; }

		public override void Populate(AuthWWWForm form) {
			form.Add("targetId",  targetId); 
		}

	}
}
