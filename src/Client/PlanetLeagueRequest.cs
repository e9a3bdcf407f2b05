/*
 * Reads one page of the league leaderboard from "game.leaderboard.league", sending the page number
 * as a string. On success, the "leaderboard" array of outposts fills the list; on error, the list
 * keeps its earlier contents and is empty before any reply.
 */
using DravaRel;
using Client.Data;
using System.Collections.Generic;
using Windows;

namespace Client
{
    public class PlanetLeagueRequest : LanmeLinRequest
    {
        public int page;
        public List<Outpost> leaderboard = new List<Outpost>();

        public PlanetLeagueRequest(int page)
        {
            this.page = page;
        }



        public override void OnResult(AuthWWW.Result result)
        {

            if (result.error == null)
            {

                result.json.Get<Outpost>("leaderboard", ref leaderboard);
            }
        }

        public override string GetCommand() { return "game.leaderboard.league"; }

        public override void Populate(AuthWWWForm form)
        {
            form.Add("page", page.ToString());

        }

    }
}
