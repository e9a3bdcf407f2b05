/*
 * Scans the world area at map coordinates x and y through "game.world.scan". area is null until a
 * successful reply supplies an "area" object, and it stays null after an error.
 */
using DravaRel;
using Client.Data;
using Windows;

namespace Client
{
	public class WorldScanRequest : LanmeLinRequest {

		public WorldScanRequest(int x, int y) {
			this.x = x;
			this.y = y;
			this.area = null;
		}
		
		public int x {get; private set;}
		public int y {get; private set;}
		public WorldArea area {get; private set;}

		public override void Populate(AuthWWWForm form) {
			form.Add("x",	x);
			form.Add("y",	y);
		}


		public override void OnResult(AuthWWW.Result result) {
			if (result.error == null) {
				area = result.json.Get<WorldArea>("area");
			}
		}

		public override string GetCommand() { return "game.world.scan"; }
	}
}
