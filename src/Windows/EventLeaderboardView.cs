using UnityEngine;
using Client;
using Client.Data;

namespace Windows
{
    /// <summary>
    /// Pages through the event leaderboard, four entries per page.
    /// </summary>
    public class EventLeaderboardView : PaginatedWindow
    {
        const int PageSize = 4;

        public override void Refresh ()
        {
            base.Refresh ();
            Reload();
        }

        protected override void Reload ()
        {
            maxPages = 49;

            // paginationActive works as a re-entry guard: it is cleared here and set again when
            // Load runs, or at once while the event details have not come, so a later Reload
            // tries again.
            if(!paginationActive)
                return;

            paginationActive = false;

            base.Reload ();

            var details = EventsManager.GetEventDetails();
            if(details != null)
            {
                Load(details.entrys);
            }
            else paginationActive = true;

        }

        void Load(System.Collections.Generic.List<WorldEventEntry> data)
        {
            paginationActive = true;
            // Page p covers indices p*4 to p*4+3, cut short at the end of the list; page 2 shows
            // ranks 9 to 12.
            for(int i = page * PageSize; i < data.Count && i < (page * PageSize)+PageSize; i++)
            {
                var entry = data[i];
                // Rows are reused from the pool where possible and otherwise instantiated from the
                // template.
                var entryGameObject = ReuseItem() ?? Instantiate(item) as GameObject;
                var display = entryGameObject.GetComponent<EventEntryDisplay>();
    
                display.rank.text = (i+1).ThousandSeperate();
                display.username.text = entry._id;
                display.kills.text = entry.killed.ThousandSeperate();

                AddItem(entryGameObject, -2.1f);
                entryGameObject.SetActive(true);
            }
        }
    }
}
