namespace TiledMap {
	/// <summary>
	/// Walks the map cells in a square spiral out from (0, 0), each cell once: ring (tier) k holds
	/// the 8k cells k steps from the centre, walked side by side (row 0 to 3) anticlockwise from
	/// (k, 1 - k) and ending at (k, -k), next to the start of the ring beyond.
	/// </summary>
	public class MapSpiral {
		public int x { get; private set; }
		public int y { get; private set; }
		public int index { get; private set; }
		public int tier { get; private set; }
		public int row { get; private set; }

		int along;

		public void Step() {
			index++;
			if (tier == 0 || ++along == 2 * tier) {
				along = 0;
				row = tier == 0 ? 4 : row + 1;
				if (row == 4) {
					row = 0;
					tier++;
				}
			}
			int k = tier;
			switch (row) {
			case 0: x = k; y = 1 - k + along; break;
			case 1: x = k - 1 - along; y = k; break;
			case 2: x = -k; y = k - 1 - along; break;
			default: x = 1 - k + along; y = -k; break;
			}
		}

		public void Step(int n) {
			for (int i = 0; i < n; i++) Step();
		}
	}
}
