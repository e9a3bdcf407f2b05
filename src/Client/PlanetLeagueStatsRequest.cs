/*
 * Asks "game.leaderboard.leagueStats" for league statistics and sends no fields. On success, the
 * "ranks" and "pageRanks" integer arrays from the reply are read into two lists. Both lists start
 * empty and keep their contents on error.
 */
using DravaRel;
using Client.Data;
using System.Collections.Generic;
using Windows;

namespace Client
{
    public class PlanetLeagueStatsRequest : LanmeLinRequest
    {
        public List<int> ranks = new List<int>();

        public List<int> pageRanks = new List<int>();

        public PlanetLeagueStatsRequest()
        {
        }



        public override void OnResult(AuthWWW.Result result)
        {

            if (result.error == null)
            {

                result.json.Get("ranks", ref ranks);
                result.json.Get("pageRanks", ref pageRanks);
            }
        }

        public override string GetCommand() { return "game.leaderboard.leagueStats"; }

        public override void Populate(AuthWWWForm form)
        {

        }

    }
}
