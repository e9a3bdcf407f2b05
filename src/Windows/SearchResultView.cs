/*
 * Lists search results as rows under a title, reusing pooled rows from the paginated base. Every
 * result in the list is laid out as one row, and the scroll area's extents are stretched to fit
 * the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using Client;

namespace Windows {
    public class SearchResultView : PaginatedWindow {

        public GameObject memberPrefab;
        public ScrollArea scrollArea;

        bool isViewingAlliance;
        List<string> results;

        public TextMesh title;

        /// <summary>
        /// This field hides the inherited backButton, so the base's pagination handlers use the
        /// inherited field while the click handler here uses this one.
        /// </summary>
        public InputElement backButton;
        public SearchWindow searchWindow;

        public GameObject noneFound;

        protected override void OnEnable()
        {
            base.OnEnable();

            backButton.clickAction += HandleBackButtonClick;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            backButton.clickAction -= HandleBackButtonClick;
        }

        void HandleBackButtonClick (InputElement element, IInput input)
        {
            searchWindow.ShowSearchView();
        }

        void Update() {
            // Reset every frame, so the last page index stays at 1.
            maxPages = 1;
        }

        public override void Refresh()
        {
            base.Refresh();
            Reload();
        }

        override protected void Reload()
        {
            base.Reload();

            foreach(string username in results) {
                GameObject go = ReuseItem() ?? Instantiate(memberPrefab) as GameObject;
                SearchResultItem searchItem = go.GetComponent<SearchResultItem>();
                searchItem.Set(username, isViewingAlliance);
                go.SetActive(true);
                AddItem(go, -2.1f);
                // Rows step down by 2.1; with the template at y 0 and three results, the last row
                // is at -4.2, extents.y becomes -6.3 and the height 6.3.
                scrollArea.contentExtents.y = go.transform.localPosition.y + -2.1f;
                scrollArea.contentExtents.height = Mathf.Abs(scrollArea.contentExtents.y);
            }

            // Shows the empty notice only when there are no results.
            noneFound.SetActive(results.Count == 0);
        }

        public void Display(List<string> items, bool alliance, string search)
        {
            title.text = "Searching for " + (alliance?"Alliances":"Players") + " with: " + search;
            results = items;
            isViewingAlliance = alliance;
            Reload();
        }
    }
}
