/*
 * Pages through players by league division. Reload sets maxPages from the league page total and
 * loads a page from CacheManager or through a PlanetLeagueRequest. Load sets the league icon, name
 * and division, hides next and back at the ends, fills rows with overall rank, and shows the
 * page's lowest rating.
 */
using System.Collections.Generic;
using Client;
using Client.Data;
using Client.Data.CodexData;
using UnityEngine;
using Windows.Leaderboard.User;

namespace Windows.Leaderboard {
    public class UserLeaderboardView : PaginatedWindow {

        public ScrollArea scrollArea;

        public LeagueIconSprite currentLeague;
        public TextMesh currentLeagueName;
        public TextMesh divisionName;
        public TextMesh minRatingText;
        
        public GameObject loader;

        public override void Refresh() {
    		base.Refresh();
            Reload();
        }

    	protected override void Reload() {
            // Set before base.Reload runs.
            maxPages = Leagues.TotalLeaguePages();
    		base.Reload();

            List<Client.Data.Outpost> data = CacheManager.GetUserLeaderboardPage(page);
            
            if (data != null) {
    			Load(data);
    		}
            else {
                // A request already in flight brings this page's rows; a second would add them twice.
                if (!paginationActive) return;
                loader.SetActive(true);

                Clear();
                
    			paginationActive = false;
                ClientManager.client.Send(new PlanetLeagueRequest(page), (request, result) => {
                    // Re-enabled before the destroyed check, and on error as well.
                    paginationActive = true;
                    if (this == null) return;		
                    if (result.error == null) {
                        CacheManager.SaveUserLeaderboardPage(request.leaderboard, request.page);
                        // On error nothing loads and the loader stays visible, but page still
                        // updates.
                        Load(request.leaderboard);
                    }
                    page = request.page;
    			});

            }
        }

        private void Load(List<Outpost> leaderboard) {
            loader.SetActive(false);
       
            // Select leagues appropriate
            currentLeague.Swap(Leagues.PageToLeague(page));

            currentLeagueName.text = Leagues.PageToLeagueName(page);
            divisionName.text = "Division " + Leagues.PageToDivision(page);

            // Next hides when page equals maxPages, so maxPages works as the last page index.
            nextButton.gameObject.SetActive(page != maxPages);
            backButton.gameObject.SetActive(page != 0);

            int rowNumber = 0;
            int minRating = int.MaxValue;
            // Load
            foreach (Outpost outpost in leaderboard) {
                // Assumes ten rows a page: page 2, third row gives 23. Set gets the 0-based 22.
                int p = (page * 10) + (++rowNumber);
            	GameObject row = (ReuseItem() ?? Instantiate(item) as GameObject);
                AddItem(row, -2.1f);
                
                UserLeaderboardItem leaderboardItemInfo = row.GetComponent<UserLeaderboardItem>();
                leaderboardItemInfo.usernameText.text = outpost._id;
                leaderboardItemInfo.ratingText.text = outpost.rank.currentRating.ThousandSeperate();
                leaderboardItemInfo.rankText.text = p.ThousandSeperate();
                
                leaderboardItemInfo.Set(outpost.rank, p - 1, outpost.IsPremium());
                row.SetActive(true);
				
                // resize scroll area
                scrollArea.contentExtents.y = row.transform.localPosition.y + -2.1f;
                scrollArea.contentExtents.height = Mathf.Abs(scrollArea.contentExtents.y);

                if(outpost.rank.currentRating < minRating) {
                    minRating = outpost.rank.currentRating;
                }
            }

            // An empty page shows "0+".
            minRatingText.text = (minRating == int.MaxValue ? "0" : minRating.ThousandSeperate()) + "+";
        }

    }

}
