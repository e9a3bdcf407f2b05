/*
 * Shows alliances seven to a page. Reload takes a page from CacheManager if it has one, or else
 * asks the server and caches the reply. It also stores the last page index the server implies,
 * both in maxPages and in a player pref, so Show can set the paging limit before anything loads.
 * Load then fills reused or new rows and stretches the scroll area to cover them.
 */
using System.Collections.Generic;
using Client;
using Client.Data;
using UnityEngine;

public class AllianceLeaderboardView : PaginatedWindow {
    
    public const int PAGE_SIZE = 7;
    public const double CACHE_TTL = 120;

    public GameObject smallLoader;

    public ScrollArea scrollArea;

    /// <summary>
    /// Saved last page index, defaulting to 1. Show copies it into maxPages before base.Show runs.
    /// </summary>
    public DefaultedPlayerPrefInt _maxPages = new DefaultedPlayerPrefInt("AllianceLeaderboardMax", 1);

    private void Awake() {
        reuseItems = true;
    }

    public override void Show() {
        maxPages = _maxPages.current;
        base.Show();
    }

    public override void Refresh() {
        base.Refresh();
        Reload();
    }
    
    protected override void Reload() {
        base.Reload();
        
        smallLoader.SetActive(true);

        List<Alliance> data = CacheManager.GetAllianceLeaderboardPage(page);

        if (data != null) {
            Load(data);
        }
        else {
            // Paging is switched off while the request is out. The callback turns it back on
            // whether or not the request failed.
            paginationActive = false;
            ClientManager.client.Send(new AllianceLeaderboardRequest(page, PAGE_SIZE), (request, result) => {
                // The callback can arrive after the view has been destroyed, and Unity's
                // overloaded == reports a destroyed object as null.
                if (this == null) return;		
                paginationActive = true;
                if (result.error == null) {
                    CacheManager.SaveAllianceLeaderboardPage(request.leaderboard, request.page);
                    // The last page index: 14 alliances give 1, 5 give 0.
                    maxPages = _maxPages.current = Mathf.FloorToInt((request.max - 1) / (float) PAGE_SIZE);
                }

                // Page and rows both come from the request, so they stay paired. This runs on
                // error too, loading whatever the request holds.
                page = request.page;
           	    Load(request.leaderboard);
            });
        }
    }

    private void Load(IList<Alliance> data) {
        for (int i = 0; i < data.Count; i++) {
            Alliance alliance = data[i];
            GameObject entryGameObject = (ReuseItem() ?? Instantiate(item) as GameObject);
            entryGameObject.SetActive(true);
            
            Windows.Leaderboard.User.UserLeaderboardItem leaderboardItemInfo = entryGameObject.GetComponent<Windows.Leaderboard.User.UserLeaderboardItem>();
            leaderboardItemInfo.usernameText.text = alliance.name;
            leaderboardItemInfo.ratingText.text = alliance.rank.currentRating.ThousandSeperate();
            // Rank text is the 1-based overall position: page 2, row i = 3 gives 2*7+3+1 = 18. Set
            // gets the 0-based 17.
            leaderboardItemInfo.rankText.text = (page * PAGE_SIZE  + i + 1).ThousandSeperate();
            leaderboardItemInfo.Set(data[i].rank, page * PAGE_SIZE + i, false);
            
            AddItem(entryGameObject, -2.1f);
         	
            // resize scroll area
            scrollArea.contentExtents.y = entryGameObject.transform.localPosition.y + -2.1f;
            // After the loop, y sits one row spacing (2.1) below the last row and height is its
            // magnitude, so the scroll area spans every row.
            scrollArea.contentExtents.height = Mathf.Abs(scrollArea.contentExtents.y);
        }

        // On the request path the loader stays visible until the callback reaches here.
        smallLoader.SetActive(false);
    }
}
