namespace Client.Data.CodexData {
	/// <summary>
	/// The user leaderboard is paged 10 rows a page from the top (page 0 holds positions 0-9),
	/// and its first pages are split into leagues of one page per division. League 0 is the top
	/// league: Diamond 1 division, Platinum 2, Gold 4, Silver 8, Bronze 16, so pages 0-30.
	/// Positions below the last league's pages are in no league (page -1).
	/// </summary>
	public static class Leagues {
		const int PageSize = 10;
		static readonly string[] names = { "Diamond", "Platinum", "Gold", "Silver", "Bronze" };
		static readonly int[] divisions = { 1, 2, 4, 8, 16 };

		/// <summary>
		/// The page of a 0-based leaderboard position, or -1 when it is outside every league.
		/// </summary>
		public static int RankToLeaguePage(int r) {
			return r < 0 || r / PageSize > TotalLeaguePages() ? -1 : r / PageSize;
		}

		/// <summary>
		/// The first page (division 1) of league l; past the last league, the page after the leagues.
		/// </summary>
		public static int LeagueToPage(int l) {
			int page = 0;
			for (int i = 0; i < l && i < divisions.Length; i++) page += divisions[i];
			return page;
		}

		/// <summary>
		/// The league a page belongs to; pages past the leagues count as the last league.
		/// </summary>
		public static int PageToLeague(int p) {
			int l = 0;
			while (l < divisions.Length - 1 && p >= LeagueToPage(l + 1)) l++;
			return l;
		}

		/// <summary>
		/// The 1-based division of a page within its league.
		/// </summary>
		public static int PageToDivision(int p) {
			return p - LeagueToPage(PageToLeague(p)) + 1;
		}

		public static string PageToLeagueName(int p) {
			return names[PageToLeague(p)];
		}

		/// <summary>
		/// Whether a player in league mine (-1: none) may open league l: their own league, the one
		/// just above it, and every league below. A player in no league sees the bottom league.
		/// </summary>
		public static bool IsLeagueViewEnabled(int mine, int l) {
			if (mine < 0) mine = divisions.Length;
			return l >= 0 && l < divisions.Length && l >= mine - 1;
		}

		/// <summary>
		/// 0 for a league that does not exist.
		/// </summary>
		public static int DivisionsInLeage(int l) {
			return l >= 0 && l < divisions.Length ? divisions[l] : 0;
		}

		/// <summary>
		/// The index of the last league page, which is what PaginatedWindow.maxPages holds (pages
		/// run 0 to maxPages).
		/// </summary>
		public static int TotalLeaguePages() {
			return LeagueToPage(divisions.Length) - 1;
		}
	}
}
